/*
 * Stand-in for the Unity engine: the frame loop. Each frame advances Time by a fixed step, calls
 * Start on behaviours that have not started, then Update, then resumes coroutines, then runs what
 * async code posted back to the main thread. Exceptions thrown from these are logged and the frame
 * goes on.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new();
        internal float resumeAt;
        internal Coroutine waitFor;
        internal int lastFrame = -1;
        internal bool done;
    }

    public static class Time
    {
        public static float deltaTime => 1f / 60f;

        public static float time { get; internal set; }

        public static int frameCount { get; internal set; }
    }

    internal static class PlayerLoop
    {
        internal static readonly List<GameObject> Objects = new();
        static readonly List<Coroutine> Routines = new();

        internal static MethodInfo FindMethod(Type type, string name, int parameterCount)
        {
            for (; type != null; type = type.BaseType)
                foreach (var m in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == parameterCount)
                        return m;
            return null;
        }

        internal static void Call(Component component, string name)
        {
            try
            {
                FindMethod(component.GetType(), name, 0)?.Invoke(component, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal static void Frame()
        {
            Time.frameCount++;
            Time.time += Time.deltaTime;
            var behaviours = Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().ToArray();
            foreach (var b in behaviours.Where(b => !b.destroyed && b.enabled && !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (var b in behaviours.Where(b => !b.destroyed && b.enabled))
                Call(b, "Update");
            foreach (var routine in Routines.ToArray())
                Step(routine);
            MainThreadContext.RunPosted();
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = owner };
            coroutine.stack.Push(routine);
            Routines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (var routine in Routines.Where(r => r.owner == owner).ToArray())
                Finish(routine);
        }

        static void Finish(Coroutine routine)
        {
            routine.done = true;
            Routines.Remove(routine);
        }

        static void Step(Coroutine routine)
        {
            if (routine.done || routine.lastFrame == Time.frameCount)
                return;
            if (!routine.owner || !routine.owner.gameObject.activeInHierarchy)
            {
                Finish(routine);
                return;
            }
            if (Time.time < routine.resumeAt || routine.waitFor is { done: false })
                return;
            routine.lastFrame = Time.frameCount;
            while (true)
            {
                var top = routine.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish(routine);
                    return;
                }
                if (!moved)
                {
                    routine.stack.Pop();
                    if (routine.stack.Count == 0)
                    {
                        Finish(routine);
                        return;
                    }
                    continue;
                }
                switch (top.Current)
                {
                    case IEnumerator nested:
                        routine.stack.Push(nested);
                        continue;
                    case WaitForSeconds wait:
                        routine.resumeAt = Time.time + wait.seconds;
                        return;
                    case Coroutine other:
                        routine.waitFor = other;
                        return;
                    default:
                        return;
                }
            }
        }
    }

    /// <summary>
    /// The main thread's context, as Unity has one: what async code posts back to it runs in the
    /// next frame, and an exception from an async void method is logged there.
    /// </summary>
    internal sealed class MainThreadContext : SynchronizationContext
    {
        static readonly MainThreadContext Instance = new();
        static readonly ConcurrentQueue<(SendOrPostCallback callback, object state)> Posted = new();

        public override void Post(SendOrPostCallback d, object state) => Posted.Enqueue((d, state));

        /// <summary>Runs the action as on the main thread, where a player's input arrives.</summary>
        internal static void Run(Action action)
        {
            var previous = Current;
            SetSynchronizationContext(Instance);
            try
            {
                action();
            }
            finally
            {
                SetSynchronizationContext(previous);
            }
        }

        internal static void RunPosted() => Run(() =>
        {
            while (Posted.TryDequeue(out var posted))
            {
                try
                {
                    posted.callback(posted.state);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        });
    }
}
