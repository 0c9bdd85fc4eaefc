// Stand-in for Unity's renderers (Renderer, MeshRenderer, SkinnedMeshRenderer, MeshFilter, LineRenderer, TrailRenderer, TextMesh, Light):
// nothing is drawn; they keep their materials, meshes and settings.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public bool receiveShadows = true;
        public Rendering.ShadowCastingMode shadowCastingMode;
        public int sortingOrder;
        public string sortingLayerName = "Default";
        Material[] m_materials = new Material[0];

        public Material sharedMaterial { get { return m_materials.Length > 0 ? m_materials[0] : null; } set { m_materials = new[] { value }; } }
        public Material[] sharedMaterials { get { return (Material[])m_materials.Clone(); } set { m_materials = value != null ? (Material[])value.Clone() : new Material[0]; } }
        // As in Unity, reading the instance material gives this renderer its own copy.
        public Material material
        {
            get { if (m_materials.Length == 0 || m_materials[0] == null) return null; if (!m_materials[0].name.EndsWith(" (Instance)")) m_materials[0] = new Material(m_materials[0]) { name = m_materials[0].name + " (Instance)" }; return m_materials[0]; }
            set { sharedMaterial = value; }
        }
        public Material[] materials { get { return sharedMaterials; } set { sharedMaterials = value; } }
        public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
        public virtual Bounds bounds
        {
            get
            {
                MeshFilter mf = GetComponent<MeshFilter>();
                Bounds local = mf != null && mf.sharedMesh != null ? mf.sharedMesh.bounds : new Bounds(Vector3.zero, Vector3.zero);
                return new Bounds(transform.TransformPoint(local.center), Vector3.Scale(local.size, transform.lossyScale));
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh;
        public Transform rootBone;
        public Transform[] bones = new Transform[0];
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
    }

    public class LineRenderer : Renderer
    {
        public int positionCount;
        public float startWidth = 1f, endWidth = 1f;
        public bool useWorldSpace = true;
        Vector3[] m_positions = new Vector3[0];
        public void SetPosition(int index, Vector3 position) { if (index >= m_positions.Length) System.Array.Resize(ref m_positions, index + 1); m_positions[index] = position; }
        public Vector3 GetPosition(int index) { return m_positions[index]; }
    }

    public class TrailRenderer : Renderer
    {
        public float time = 5f;
        public void Clear() { }
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
        public int fontSize;
        public float characterSize = 1f;
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
        public float intensity = 1f;
        public float range = 10f;
    }

    public static class StaticBatchingUtility
    {
        // Batching is a rendering matter; nothing is drawn here.
        public static void Combine(GameObject staticBatchRoot) { }
        public static void Combine(GameObject[] gos, GameObject staticBatchRoot) { }
    }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
}
