using UnityEngine;

/// <summary>
/// A copy of a BezierUtil's curve (BezierUtil.Clone): its points, their cached positions, its sampling and its duration.
/// </summary>
public class BezierData
{
    public Transform[] points;
    public Vector3[] points_pos;
    public int lineCount;
    public float duration;
}
