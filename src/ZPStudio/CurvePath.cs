using UnityEngine;

namespace ZPStudio
{
    /// <summary>
    /// A path walked in a given time: the Bezier curve from its first point to its last, the points between pulling it,
    /// at the pace of its speed curve (share of the time to share of the path; an even pace without one).
    /// </summary>
    public class CurvePath
    {
        readonly float duration;
        readonly Vector3[] points;
        readonly AnimationCurve speedCurve;

        public CurvePath(float duration, Vector3[] points, AnimationCurve speedCurve)
        {
            this.duration = duration;
            this.points = (Vector3[])points.Clone();
            this.speedCurve = speedCurve;
        }

        // The path ends at the moved target.
        public void AdjustEndPoint(Vector3 end)
        {
            points[points.Length - 1] = end;
        }

        public Vector3 GetPositionAtTime(float time)
        {
            float t = duration > 0 ? Mathf.Clamp01(time / duration) : 1f;
            if (speedCurve != null && speedCurve.length > 0)
                t = speedCurve.Evaluate(t);
            Vector3[] p = (Vector3[])points.Clone();
            for (int n = p.Length - 1; n > 0; n--)
                for (int i = 0; i < n; i++)
                    p[i] = Vector3.Lerp(p[i], p[i + 1], t);
            return p[0];
        }

        public bool IsOver(float time)
        {
            return time >= duration;
        }
    }
}
