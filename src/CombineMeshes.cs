using UnityEngine;

/// <summary>
/// Joins the meshes of its children, which share one material, into one renderer on this object (the road tool
/// CombineRoadMeshMaterialUtils adds it by name): GetChildMaterial takes the children's material, Start joins them
/// and turns the children's renderers off. Meshes are art, so the joined mesh keeps the children's vertices only.
/// </summary>
public class CombineMeshes : MonoBehaviour
{
    public Material material;

    void GetChildMaterial()
    {
        MeshRenderer child = GetComponentInChildren<MeshRenderer>();
        if (child != null)
            material = child.sharedMaterial;
    }

    void Start()
    {
        Mesh combined = new Mesh();
        combined.name = name;
        System.Collections.Generic.List<Vector3> vertices = new System.Collections.Generic.List<Vector3>();
        foreach (MeshFilter filter in GetComponentsInChildren<MeshFilter>())
        {
            if (filter.gameObject == gameObject || filter.sharedMesh == null)
                continue;
            foreach (Vector3 v in filter.sharedMesh.vertices)
                vertices.Add(transform.InverseTransformPoint(filter.transform.TransformPoint(v)));
            MeshRenderer renderer = filter.GetComponent<MeshRenderer>();
            if (renderer != null)
                renderer.enabled = false;
        }
        combined.vertices = vertices.ToArray();
        combined.RecalculateBounds();
        gameObject.AddComponent<MeshFilter>().sharedMesh = combined;
        gameObject.AddComponent<MeshRenderer>().sharedMaterial = material;
    }
}
