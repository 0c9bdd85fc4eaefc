using UnityEngine;

/// <summary>
/// A decoration plan: one child object per decoration, named after its model (the model is art).
/// </summary>
public class BuildGroup : MonoBehaviour
{
    public void CreateBuildGroup(BuildGroupData data)
    {
        foreach (BuildData build in data.builds)
        {
            Transform child = new GameObject(build.name).transform;
            child.parent = transform;
            child.localPosition = build.localPosition;
            child.localRotation = build.localRotation;
            child.localScale = build.localScale;
        }
    }
}
