// Stand-in for Unity's art assets (Mesh, Material, Shader, Texture, Texture2D, Sprite, Font, AudioClip, RuntimeAnimatorController):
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
        public Vector3[] normals = new Vector3[0];
        public Vector2[] uv = new Vector2[0];
        public int[] triangles = new int[0];
        public int subMeshCount = 1;
        public Color[] colors = new Color[0];
        public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; uv = new Vector2[0]; }
        public void RecalculateBounds()
        {
            if (vertices.Length == 0) { bounds = new Bounds(); return; }
            Bounds b = new Bounds(vertices[0], Vector3.zero);
            foreach (Vector3 v in vertices) b.Encapsulate(v);
            bounds = b;
        }
        public void RecalculateNormals() { }
        public void CombineMeshes(CombineInstance[] combine) { }
    }

    public struct CombineInstance { public Mesh mesh; public int subMeshIndex; public Matrix4x4 transform; }

    public class Shader : Object
    {
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> m_props = new Dictionary<string, object>();
        public Shader shader;
        public Color color = Color.white;
        public Texture mainTexture;
        public Vector2 mainTextureOffset;
        public Vector2 mainTextureScale = Vector2.one;
        public int renderQueue = 2000;
        public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }
        public Material(Material source) { shader = source.shader; color = source.color; mainTexture = source.mainTexture; name = source.name; foreach (var kv in source.m_props) m_props[kv.Key] = kv.Value; }
        Material() { }
        public void SetColor(string prop, Color c) { m_props[prop] = c; if (prop == "_Color") color = c; }
        public Color GetColor(string prop) { object v; return m_props.TryGetValue(prop, out v) ? (Color)v : prop == "_Color" ? color : Color.clear; }
        public void SetFloat(string prop, float f) { m_props[prop] = f; }
        public float GetFloat(string prop) { object v; return m_props.TryGetValue(prop, out v) ? (float)v : 0f; }
        public void SetTexture(string prop, Texture t) { m_props[prop] = t; if (prop == "_MainTex") mainTexture = t; }
        public Texture GetTexture(string prop) { object v; return m_props.TryGetValue(prop, out v) ? (Texture)v : prop == "_MainTex" ? mainTexture : null; }
        public void SetVector(string prop, Vector4 v) { m_props[prop] = v; }
        public bool HasProperty(string prop) { return true; }
        public void EnableKeyword(string k) { }
        public void DisableKeyword(string k) { }
    }

    public class Texture : Object
    {
        public int width = 1, height = 1;
        public FilterMode filterMode;
        public TextureWrapMode wrapMode;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        Texture2D() { }
        public void SetPixel(int x, int y, Color c) { }
        public Color GetPixel(int x, int y) { return Color.clear; }
        public void Apply() { }
        public bool LoadImage(byte[] data) { return data != null && data.Length > 0; }
        public byte[] EncodeToPNG() { return new byte[0]; }
    }

    public class RenderTexture : Texture { }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;
        public Bounds bounds;
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect, name = texture != null ? texture.name : "" }; }
    }

    public class Font : Object { }

    public class AudioClip : Object
    {
        public float length = 1f;
        public int samples, channels = 1, frequency = 44100;
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips = new AnimationClip[0];
    }

    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum TextureWrapMode { Repeat, Clamp, Mirror, MirrorOnce }
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
}
