/*
 * Stand-in for the Unity engine: logging, application folders, the screen, scenes and
 * coroutine-free asset handles.
 */
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        static void Write(LogType type, object message)
        {
            string text = message?.ToString() ?? "Null";
            Console.WriteLine(type == LogType.Log ? text : $"[{type}] {text}");
            Application.RaiseLog(text, type);
        }

        public static void Log(object message) => Write(LogType.Log, message);

        public static void LogWarning(object message) => Write(LogType.Warning, message);

        public static void LogError(object message) => Write(LogType.Error, message);

        public static void LogException(Exception exception)
        {
            string text = $"{exception.GetType().Name}: {exception.Message}";
            for (var inner = exception.InnerException; inner != null; inner = inner.InnerException)
                text += $" ---> {inner.GetType().Name}: {inner.Message}";
            Write(LogType.Exception, text);
        }
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        internal static void RaiseLog(string condition, LogType type) => logMessageReceived?.Invoke(condition, Environment.StackTrace, type);

        /// <summary>The folder named by UNITY_PERSISTENT_DATA_PATH, else a default folder; created if missing.</summary>
        public static string persistentDataPath => Directory.CreateDirectory(Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "UnityStandIn")).FullName;

        /// <summary>The folder named by UNITY_STREAMING_ASSETS_PATH, else StreamingAssets beside the build.</summary>
        public static string streamingAssetsPath => Environment.GetEnvironmentVariable("UNITY_STREAMING_ASSETS_PATH")
            ?? Path.Combine(AppContext.BaseDirectory, "StreamingAssets");

        public static void Quit() => Debug.Log("Application.Quit");
    }

    public static class Screen
    {
        public static int width => 1920;

        public static int height => 1080;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public enum LoadSceneMode { Single }

    public static class SceneManager
    {
        static Scene active;

        /// <summary>Raised when a scene has loaded; the host fills the scene's content here.</summary>
        public static event Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => active;

        /// <summary>Destroys the objects of the active scene, makes the named scene active and raises sceneLoaded; a scene holds nothing of its own here.</summary>
        public static void LoadScene(string sceneName)
        {
            foreach (var root in PlayerLoop.Objects.Where(o => o.transform.parent is null).ToArray())
                Object.Destroy(root);
            active = new Scene { name = sceneName };
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }
    }
}

namespace UnityEngine.Scripting
{
    [AttributeUsage(AttributeTargets.All)]
    public sealed class PreserveAttribute : Attribute { }
}

namespace UnityEngine.ResourceManagement.AsyncOperations
{
    public struct AsyncOperationHandle<T>
    {
        public AsyncOperationHandle(T result) { Result = result; IsDone = true; }

        public bool IsDone { get; }

        public T Result { get; }
    }
}

namespace UnityEngine.EventSystems
{
    internal static class Placeholder { }
}

namespace DG.Tweening
{
    internal static class Placeholder { }
}
