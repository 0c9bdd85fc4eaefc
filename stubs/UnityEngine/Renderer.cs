// Stand-in for Unity's renderers (Renderer, MeshRenderer, SkinnedMeshRenderer, MeshFilter, TextMesh):
// nothing is drawn; they keep their materials, meshes and settings.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        Material[] m_materials = new Material[0];

        public Material sharedMaterial { get { return m_materials.Length > 0 ? m_materials[0] : null; } set { m_materials = new[] { value }; } }
        public Material[] sharedMaterials { get { return (Material[])m_materials.Clone(); } set { m_materials = value != null ? (Material[])value.Clone() : new Material[0]; } }
        // As in Unity, reading the instance material gives this renderer its own copy.
        public Material material
        {
            get { if (m_materials.Length == 0 || m_materials[0] == null) return null; if (!m_materials[0].name.EndsWith(" (Instance)")) m_materials[0] = new Material(m_materials[0]) { name = m_materials[0].name + " (Instance)" }; return m_materials[0]; }
            set { sharedMaterial = value; }
        }
        public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public static class StaticBatchingUtility
    {
        // Batching is a rendering matter; nothing is drawn here.
        public static void Combine(GameObject staticBatchRoot) { }
    }
}
