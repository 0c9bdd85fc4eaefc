// Stand-in for Unity's art assets (Mesh, Material, Shader, Texture, Texture2D, Sprite, AudioClip, RuntimeAnimatorController):
// blank placeholders that keep the fields set on them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class Placeholder
    {
        internal static Object Make(Type type, string name)
        {
            if (!typeof(Object).IsAssignableFrom(type) || type.IsAbstract || typeof(Component).IsAssignableFrom(type) || type == typeof(GameObject)) return null;
            Object o = (Object)Activator.CreateInstance(type, true);
            o.name = name;
            return o;
        }
    }

    public class Mesh : Object
    {
        public Bounds bounds;
        public Vector3[] vertices = new Vector3[0];
        public void RecalculateBounds()
        {
            if (vertices.Length == 0) { bounds = new Bounds(); return; }
            Bounds b = new Bounds(vertices[0], Vector3.zero);
            foreach (Vector3 v in vertices) b.Encapsulate(v);
            bounds = b;
        }
    }

    public class Shader : Object
    {
        /// <summary>
        /// This stub always returns a new shader under any name, while Unity returns null when no
        /// shader of that name is found.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> m_props = new Dictionary<string, object>();
        public Shader shader;
        public Color color = Color.white;
        public Texture mainTexture;
        public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }
        public Material(Material source) { shader = source.shader; color = source.color; mainTexture = source.mainTexture; name = source.name; foreach (var kv in source.m_props) m_props[kv.Key] = kv.Value; }
        Material() { }
        public void SetTexture(string prop, Texture t) { m_props[prop] = t; if (prop == "_MainTex") mainTexture = t; }
        public Texture GetTexture(string prop) { object v; return m_props.TryGetValue(prop, out v) ? (Texture)v : prop == "_MainTex" ? mainTexture : null; }
    }

    public class Texture : Object
    {
        public int width = 1, height = 1;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        Texture2D() { }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
        /// <summary>
        /// A fixed one second unless set, while Unity reports the clip's real length and does not
        /// let it be assigned.
        /// </summary>
        public float length = 1f;
    }

    public class RuntimeAnimatorController : Object
    {
    }
}
