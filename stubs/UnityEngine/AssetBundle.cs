// Stand-in for Unity (UnityEngine.AssetBundle, Caching). A bundle's content is art: here a bundle file is text, the names
// of the assets it holds, one a line, and each loads as a blank placeholder named after it. Cached bundles are files
// under Application.temporaryCachePath, one per URL and version.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        string[] m_names;

        internal AssetBundle(string content)
        {
            m_names = content.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        }

        public Object LoadAsset(string name, Type type)
        {
            if (Array.IndexOf(m_names, name) < 0) return null;
            if (type == typeof(GameObject) || type == typeof(Object)) return new GameObject(name, true, false);
            return Placeholder.Make(type, name);
        }

        // The bundle's content is released; what was loaded from it stays (unloadAllLoadedObjects false is all the code asks).
        public void Unload(bool unloadAllLoadedObjects)
        {
            m_names = new string[0];
        }
    }

    public static class Caching
    {
        internal static string PathOf(string url, int version)
        {
            string key = Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(url))).ToLowerInvariant();
            return Path.Combine(Application.temporaryCachePath, "bundles", key + "_" + version);
        }

        public static bool IsVersionCached(string url, int version) { return File.Exists(PathOf(url, version)); }
    }
}
