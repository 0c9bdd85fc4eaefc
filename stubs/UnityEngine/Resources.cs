// Stand-in for Unity (UnityEngine.Resources and TextAsset): loads from Assets/Resources/. Text files load as TextAsset;
// a prefab or view is a ".prefab" file in the JSON form PrefabReader reads; art loads as a blank placeholder, and so does
// a data asset, an ".asset" file that names its type.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> s_cache = new Dictionary<string, Object>();
        static readonly string[] s_textExtensions = { ".txt", ".json", ".xml", ".bytes", ".csv", ".html", ".yaml" };

        internal static string Root { get { return Path.Combine(Application.dataPath, "Resources"); } }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static Object Load(string path, Type systemTypeInstance)
        {
            Type type = systemTypeInstance;
            bool wantsObject = type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);
            string prefab = FindFile(path, new[] { ".prefab" });
            if ((wantsObject || type == typeof(Object)) && prefab != null)
            {
                GameObject go = (GameObject)Cached("prefab:" + path, () => PrefabReader.Read(prefab, Path.GetFileName(path)));
                if (typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
                return go;
            }
            if (wantsObject) return null;
            string text = FindFile(path, s_textExtensions);
            if ((type == typeof(TextAsset) || type == typeof(Object)) && text != null)
                return Cached("text:" + path, () => new TextAsset(File.ReadAllBytes(text)) { name = Path.GetFileName(path) });
            string asset = FindFile(path, new[] { ".asset" });
            if (type == typeof(Object) && asset != null)
                return Cached("asset:" + path, () => Placeholder.Make(AssetType(File.ReadAllText(asset).Trim()), Path.GetFileName(path)));
            if (type == typeof(TextAsset) || type == typeof(Object)) return null;
            // Any other asset type gives a blank placeholder even when no file exists at the path,
            // unlike Unity, which returns null for a path it cannot find.
            return Cached(type.Name + ":" + path, () => Placeholder.Make(type, Path.GetFileName(path)));
        }

        /// <summary>
        /// This stub unloads nothing and only returns a new AsyncOperation, while Unity frees
        /// assets that nothing references any more.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }

        internal static void ClearCache() { s_cache.Clear(); }

        static Object Cached(string key, Func<Object> make)
        {
            Object o;
            if (s_cache.TryGetValue(key, out o) && o != null) return o;
            return s_cache[key] = make();
        }

        // An ".asset" file (a data asset such as a ScriptableObject) holds the full name of its asset type.
        static Type AssetType(string fullName)
        {
            foreach (System.Reflection.Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = a.GetType(fullName);
                if (t != null) return t;
            }
            throw new FormatException("no asset type " + fullName);
        }

        static string FindFile(string path, string[] extensions)
        {
            string basePath = Path.Combine(Root, path.Replace('\\', '/'));
            foreach (string ext in extensions)
                if (File.Exists(basePath + ext)) return basePath + ext;
            return null;
        }
    }

    public class TextAsset : Object
    {
        readonly byte[] m_bytes;
        public TextAsset() : this(new byte[0]) { }
        internal TextAsset(byte[] bytes) { m_bytes = bytes; }
        public string text
        {
            get
            {
                int skip = m_bytes.Length >= 3 && m_bytes[0] == 0xEF && m_bytes[1] == 0xBB && m_bytes[2] == 0xBF ? 3 : 0;
                return System.Text.Encoding.UTF8.GetString(m_bytes, skip, m_bytes.Length - skip);
            }
        }
        public override string ToString() { return text; }
    }
}
