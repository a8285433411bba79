// Stand-ins for UnityEngine.Resources, TextAsset and JsonUtility. Resources.Load reads the game's
// data files under the Resources folder the host names: text files as TextAssets, "<path>.asset.json"
// as ScriptableObjects and "<path>.prefab.json" as prefabs (see Serialization); art (sprites,
// textures, clips, materials) is a blank placeholder named after its path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine.StandIn;

namespace UnityEngine
{
    /// <summary>
    /// Loads are cached per type and path, so loading the same path as the same type gives back the
    /// same object until it is destroyed or UnloadAsset drops it. A load as Object tries a prefab
    /// first, then an asset file, then any other file with that name as text, then a blank art
    /// object.
    /// </summary>
    public class TextAsset : Object
    {
        private readonly byte[] m_Bytes;

        public TextAsset(string text)
        {
            m_Bytes = Encoding.UTF8.GetBytes(text ?? string.Empty);
        }

        internal TextAsset(byte[] bytes)
        {
            m_Bytes = bytes;
        }

        public string text
        {
            get { return Encoding.UTF8.GetString(m_Bytes); }
        }

        public byte[] bytes
        {
            get { return m_Bytes; }
        }
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

        internal static void Reset()
        {
            s_Cache.Clear();
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static Object Load(string path, Type type)
        {
            if (path == null)
                return null;
            string key = type.FullName + ":" + path;
            Object cached;
            if (s_Cache.TryGetValue(key, out cached) && cached)
                return cached;
            Object loaded = LoadUncached(path, type);
            if (loaded != null)
                s_Cache[key] = loaded;
            return loaded;
        }

        private static Object LoadUncached(string path, Type type)
        {
            string file = Path.Combine(Engine.ResourcesPath, path);
            if (typeof(Component).IsAssignableFrom(type) || type == typeof(GameObject) || type == typeof(Object))
            {
                if (File.Exists(file + ".prefab.json"))
                {
                    GameObject prefab = (GameObject)Load(path, typeof(PrefabKey));
                    return typeof(Component).IsAssignableFrom(type) ? (Object)prefab.GetComponent(type) : prefab;
                }
            }
            if (type == typeof(PrefabKey))
                return Serializer.LoadPrefabFile(file + ".prefab.json");
            if (typeof(ScriptableObject).IsAssignableFrom(type) || type == typeof(Object))
            {
                if (File.Exists(file + ".asset.json"))
                    return Serializer.LoadAssetFile(file + ".asset.json", type);
            }
            if (type == typeof(TextAsset) || type == typeof(Object))
            {
                string dir = Path.GetDirectoryName(file);
                string stem = Path.GetFileName(file);
                if (Directory.Exists(dir))
                {
                    foreach (string candidate in Directory.GetFiles(dir, stem + ".*"))
                    {
                        if (candidate.EndsWith(".prefab.json") || candidate.EndsWith(".asset.json"))
                            continue;
                        if (Path.GetFileNameWithoutExtension(candidate) != stem)
                            continue;
                        return new TextAsset(File.ReadAllBytes(candidate)) { name = stem };
                    }
                }
            }
            if (Serializer.IsArt(type))
            {
                Object blank = (Object)Activator.CreateInstance(type, true);
                blank.name = Path.GetFileName(path);
                return blank;
            }
            return null;
        }

        public static void UnloadAsset(Object assetToUnload)
        {
            foreach (KeyValuePair<string, Object> entry in new List<KeyValuePair<string, Object>>(s_Cache))
            {
                if (ReferenceEquals(entry.Value, assetToUnload))
                    s_Cache.Remove(entry.Key);
            }
        }

        /// <summary>
        /// Unity unloads assets that nothing references any more, but this stub unloads nothing and
        /// returns an operation that is already done, with progress 1.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets()
        {
            AsyncOperation op = new AsyncOperation();
            op.isDone = true;
            op.progress = 1f;
            return op;
        }

        // Marks the cache entry of a prefab's root object, shared by Load<GameObject> and Load<Component>.
        private sealed class PrefabKey : Object
        {
        }
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json)
        {
            return (T)Serializer.FromJson(json, typeof(T));
        }
    }
}
