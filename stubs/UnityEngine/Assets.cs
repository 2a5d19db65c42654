/*
 * Stand-in for the Unity engine: assets. Resources.Load reads the Resources folder beside the
 * build; the editor's AssetDatabase sees that build folder as "Assets".
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; protected set; }

        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        /// <summary>Reads a PNG's size from its header; false for bytes that are not a PNG.</summary>
        public bool LoadImage(byte[] data)
        {
            byte[] signature = { 137, 80, 78, 71, 13, 10, 26, 10 };
            // Unity's LoadImage also accepts JPG and loads the pixels; this stub reads only the
            // size, so a JPG gives false.
            if (data == null || data.Length < 24 || !data.Take(8).SequenceEqual(signature))
                return false;
            width = System.Buffers.Binary.BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(16));
            height = System.Buffers.Binary.BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(20));
            return true;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        public Rect rect { get; private set; }

        /// <summary>
        /// The pivot is dropped here; Unity keeps it.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new() { texture = texture, rect = rect };
    }

    public class AudioClip : Object { }

    public class TextAsset : Object
    {
        public TextAsset(string text) : this(Encoding.UTF8.GetBytes(text)) { }

        internal TextAsset(byte[] bytes) { this.bytes = bytes; }

        public byte[] bytes { get; }

        public string text => Encoding.UTF8.GetString(bytes);
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object => (T)Assets.LoadFile(Assets.FindFile(Path.Combine(AppContext.BaseDirectory, "Resources", path)), typeof(T));
    }

    internal static class Assets
    {
        internal static string FindFile(string pathWithoutExtension)
        {
            string folder = Path.GetDirectoryName(pathWithoutExtension);
            return Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(pathWithoutExtension) + ".*").FirstOrDefault() : null;
        }

        internal static Object LoadFile(string file, Type type)
        {
            if (file == null || !File.Exists(file))
                return null;
            byte[] data = File.ReadAllBytes(file);
            Object asset = null;
            // An audio file gives an AudioClip without samples, where Unity decodes the audio;
            // types not tested here give null.
            if (type == typeof(TextAsset))
                asset = new TextAsset(data);
            else if (type == typeof(AudioClip))
                asset = new AudioClip();
            else if (type == typeof(Sprite) || type == typeof(Texture2D))
            {
                var texture = new Texture2D(2, 2);
                if (!texture.LoadImage(data))
                    return null;
                asset = type == typeof(Texture2D) ? texture : Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            }
            if (asset is not null)
                asset.name = Path.GetFileNameWithoutExtension(file);
            return asset;
        }
    }
}

namespace UnityEditor
{
    using UnityEngine;

    public static class AssetDatabase
    {
        static readonly Dictionary<string, string> Paths = new();

        static string FullPath(string assetPath) => Path.Combine(AppContext.BaseDirectory, Path.GetRelativePath("Assets", assetPath));

        /// <summary>Lists the GUIDs of the images in the folders; only the "t:Sprite" filter is known.</summary>
        public static string[] FindAssets(string filter, string[] searchInFolders)
        {
            var found = new List<string>();
            foreach (var folder in searchInFolders.Where(f => filter == "t:Sprite" && Directory.Exists(FullPath(f))))
                foreach (var file in Directory.GetFiles(FullPath(folder), "*.png").Order())
                {
                    string assetPath = folder.TrimEnd('/') + "/" + Path.GetFileName(file);
                    // A GUID here is a hash of the asset path, known to GUIDToAssetPath only after
                    // FindAssets lists it; Unity keeps GUIDs in .meta files.
                    string guid = Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(assetPath))).ToLowerInvariant();
                    Paths[guid] = assetPath;
                    found.Add(guid);
                }
            return found.ToArray();
        }

        public static string GUIDToAssetPath(string guid) => Paths.GetValueOrDefault(guid, "");

        public static T LoadAssetAtPath<T>(string assetPath) where T : Object => (T)Assets.LoadFile(FullPath(assetPath), typeof(T));

        /// <summary>Assets live only in memory here, so there is nothing to write.</summary>
        public static void SaveAssets() { }
    }

    public static class EditorUtility
    {
        /// <summary>Assets live only in memory here, so there is nothing to mark for writing.</summary>
        public static void SetDirty(Object target) { }
    }
}
