using UnityEngine;

/// <summary>
/// A copy of a BezierUtil's curve (BezierUtil.Clone): its points, their cached positions, its sampling and its duration;
/// given back to a BezierUtil (TransformBezierUtil), it makes that one walk the same curve.
/// </summary>
public class BezierData
{
    public Transform[] points;
    public Vector3[] points_pos;
    public int lineCount;
    public float duration;

    public void TransformBezierUtil(BezierUtil bezier)
    {
        bezier.points = points;
        bezier.points_pos = points_pos;
        bezier.lineCount = lineCount;
        bezier.duration = duration;
        bezier.Init(Space.Self);
    }
}
