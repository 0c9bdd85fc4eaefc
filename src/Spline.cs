using UnityEngine;

/// <summary>
/// A path through its nodes, of the given curve type.
/// </summary>
public class Spline : MonoBehaviour
{
    public enum SplineCurveType
    {
        Linear,
    }

    public Transform[] nodes;
    public SplineCurveType splineCurveType;
}
