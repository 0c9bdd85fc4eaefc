using UnityEngine;

namespace ZP.Track
{
    /// <summary>
    /// Walks the Spline on the same object at one unit a second: the time at a point is its distance along the
    /// path, and Duration is the path's length. Setup measures the path; closed joins the last node to the first.
    /// </summary>
    public class SplineController : MonoBehaviour
    {
        Transform[] path;
        float[] startTimes;
        float duration;

        public float Duration { get { return duration; } }

        public void Setup(bool closed)
        {
            Transform[] nodes = GetComponent<Spline>().nodes;
            path = closed ? new Transform[nodes.Length + 1] : nodes;
            if (closed)
            {
                nodes.CopyTo(path, 0);
                path[nodes.Length] = nodes[0];
            }
            startTimes = new float[path.Length];
            duration = 0f;
            for (int i = 1; i < path.Length; i++)
            {
                duration += Vector3.Distance(path[i - 1].position, path[i].position);
                startTimes[i] = duration;
            }
        }

        public Vector3 getPointAtTime(float time)
        {
            float t;
            int i = FindSegment(time, out t);
            return Vector3.Lerp(path[i].position, path[i + 1].position, t);
        }

        public Quaternion GetQuaternionAtTime(float time)
        {
            float t;
            int i = FindSegment(time, out t);
            return Quaternion.Slerp(path[i].rotation, path[i + 1].rotation, t);
        }

        // The segment that holds time, and how far along it (0..1) time lies.
        int FindSegment(float time, out float t)
        {
            int i = 0;
            while (i < path.Length - 2 && time > startTimes[i + 1]) i++;
            float length = startTimes[i + 1] - startTimes[i];
            t = length > 0f ? Mathf.Clamp01((time - startTimes[i]) / length) : 0f;
            return i;
        }
    }
}
