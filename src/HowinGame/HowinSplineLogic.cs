using System.Collections.Generic;
using UnityEngine;

namespace HowinGame
{
    /// <summary>
    /// A spline's way over time: it passes each point (not a control point) at the point's time, on a Bezier curve
    /// through the control points between two points, or else a smooth (Catmull-Rom) curve; a closed spline comes back
    /// to its first point at its duration, a looping one starts again after it.
    /// </summary>
    public class HowinSplineLogic
    {
        public bool isClose;
        public bool isLoop;
        public float duration;
        public List<HowinSplinePointVO> pointList = new List<HowinSplinePointVO>();

        // The indexes of the points the way passes.
        readonly List<int> dots = new List<int>();

        public void Init(bool isClose, bool isLoop, float duration, HowinSplineTimeType timeType, HowinSplinePointVO[] points)
        {
            this.isClose = isClose;
            this.isLoop = isLoop;
            this.duration = duration;
            pointList = new List<HowinSplinePointVO>(points);
            dots.Clear();
            for (int i = 0; i < pointList.Count; i++)
                if (!pointList[i].isControl)
                    dots.Add(i);
        }

        public Vector3 GetPos(float t)
        {
            if (isLoop && duration > 0)
                t = Mathf.Repeat(t, duration);
            int segments = isClose ? dots.Count : dots.Count - 1;
            int k = 0;
            while (k < segments - 1 && t > EndTime(k))
                k++;
            if (segments <= 0 || t <= Dot(0).time)
                return Dot(0).pos;
            float start = Dot(k).time, end = EndTime(k);
            float u = end > start ? Mathf.Clamp01((t - start) / (end - start)) : 1f;

            // The control points after this point, up to the next one (to the list's end for the closing way); the
            // curve through them is made only when there are some.
            int from = dots[k] + 1, to = k + 1 < dots.Count ? dots[k + 1] : pointList.Count;
            if (to > from)
            {
                List<Vector3> bezier = new List<Vector3> { Dot(k).pos };
                for (int i = from; i < to; i++)
                    bezier.Add(pointList[i].pos);
                bezier.Add(Dot(k + 1).pos);
                for (int n = bezier.Count - 1; n > 0; n--)
                    for (int i = 0; i < n; i++)
                        bezier[i] = Vector3.Lerp(bezier[i], bezier[i + 1], u);
                return bezier[0];
            }
            Vector3 p0 = isClose || k > 0 ? Dot(k - 1).pos : Dot(k).pos;
            Vector3 p1 = Dot(k).pos, p2 = Dot(k + 1).pos;
            Vector3 p3 = isClose || k + 2 < dots.Count ? Dot(k + 2).pos : p2;
            float u2 = u * u, u3 = u2 * u;
            return 0.5f * (2f * p1 + (p2 - p0) * u + (2f * p0 - 5f * p1 + 4f * p2 - p3) * u2 + (3f * p1 - p0 - 3f * p2 + p3) * u3);
        }

        // The point the way passes n-th, round the spline.
        HowinSplinePointVO Dot(int n)
        {
            return pointList[dots[(n % dots.Count + dots.Count) % dots.Count]];
        }

        // When the k-th way ends: at the next point's time, or at the duration for the closing way.
        float EndTime(int k)
        {
            return k + 1 < dots.Count ? Dot(k + 1).time : duration;
        }
    }
}
