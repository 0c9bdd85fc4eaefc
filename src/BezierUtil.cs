/*
 * Samples a Bezier curve with any number of control points into lineCount positions, then uses the
 * summed segment lengths to move along it at constant speed over duration seconds. Awake copies
 * the control points' local positions into points_pos and destroys their objects, so at runtime
 * Init must be called with a space other than Space.World. The editor gizmo calls Init with
 * Space.World on the live transforms. Init must run before GetPointAtDistance, EndPoint or
 * TransformPosition, which read the sampled arrays, and a callback set through OnFinished fires
 * once at the end.
 */
using System.Collections; using System.Collections.Generic;
using UnityEngine;

public class BezierUtil : MonoBehaviour
{
    public delegate void OnBezierFinished(BezierUtil bezierUtil);

    public Transform[] points = null;
    [HideInInspector]
    public Vector3[] points_pos = null;
    public int lineCount = 50;
    public bool ShowGizmos;

    float[] distance;
    Vector3[] position;

    //总距离
    float totalDistance;
    public float duration;

    OnBezierFinished onFinished;

    void Awake()
    {
        if (points != null)
        {
            points_pos = new Vector3[points.Length];
            for (int i = 0; i < points.Length; i++)
            {
                points_pos[i] = points[i].localPosition;
                // After this, only points_pos holds the curve; nulling the entry keeps a reference
                // to the destroyed transform out of the array.
                Destroy(points[i].gameObject);
                points[i] = null;
            }
        }
    }

    void OnDrawGizmos()
    {
        if (points == null || points.Length == 0 
            || ShowGizmos == false || Application.isPlaying)
            return;

        Init(Space.World);
        
        //绘制
        for (int i = 0; i < points.Length ;i++ )
        {
            if (i == 0)
                Gizmos.color = Color.red;
            else if (i == points.Length-1)
                Gizmos.color = Color.blue;
            else
                Gizmos.color = Color.green;
            Gizmos.DrawSphere(points[i].position, .5f);
        }

        Gizmos.color = Color.yellow;
        for (int i = 1; i < position.Length; i++)
        {
            Gizmos.DrawLine(position[i-1], position[i]);
        }

    }

    public void OnDrawGizmosSelectedInPlayingMode(Vector3 pos, Quaternion rot)
    {
        if(position != null)
        {
            Vector3[] transPosition = TransformPosition(pos, rot);
            Gizmos.color = Color.yellow;
            for (int i = 1; i < transPosition.Length; i++)
            {
                Gizmos.DrawLine(transPosition[i - 1], transPosition[i]);
            }
        }
    }

    public void Init(Space space)
    {
        distance = new float[lineCount];
        distance[0] = 0;
        position = new Vector3[lineCount];
        position[0] = space == Space.World ? points[0].position : points_pos[0];
        Vector3 last = position[0];
        totalDistance = 0;
        for (int i = 1; i < lineCount; i++)
        {
            // t runs evenly from 1/(lineCount-1) to 1, so with lineCount 50 it takes the values
            // 1/49 through 49/49 and position[49] is the last control point; distance[i] is the
            // chord from sample i-1 to sample i, and totalDistance is their sum.
            Vector3 pos = GetPointAtTime(i * 1.0f / (lineCount - 1), space);
            distance[i] = Vector3.Distance(last, pos);
            last = pos;
            position[i] = last;
            totalDistance += distance[i];
        }
    }

    public void OnFinished(OnBezierFinished evt)
    {
        onFinished = evt;
    }
    
    Vector3 GetPointAtTime(float t, Space space)
    {
        Vector3 pos = Vector3.zero;
        for (int i = 0; i < points.Length; i++)
        {
            Vector3 p = space == Space.World ? points[i].position : points_pos[i];
            // Bernstein weighting C(n-1,i)·(1-t)^(n-1-i)·t^i; for three points at t = 0.5 the
            // weights are 0.25, 0.5 and 0.25. Factorial returns int, which holds n! only up to n =
            // 12.
            pos += Factorial(points.Length - 1) /
                (Factorial(i) * Factorial(points.Length - i - 1)) *
                Mathf.Pow(1 - t, points.Length - i - 1) *
                Mathf.Pow(t, i) * p;
        }
        return pos;
    }

    /// <summary>
    /// 根据路径求得下一个时间节点的位置
    /// </summary>
    /// <param name="time">经过的时间</param>
    public Vector3 GetPointAtDistance(float time)
    {
        // Maps elapsed time linearly onto arc length: with duration 2 and totalDistance 10, time
        // 0.5 gives t = 2.5; duration must be nonzero.
        float t = totalDistance * time / duration;
        if (t == 0)
            return position[0];
        else if (t >= totalDistance)
        {
            t = totalDistance;
            // Clearing the callback after it runs means later calls past the end do not fire it
            // again until a new one is registered.
            if(onFinished != null)
            {
                onFinished(this);
                onFinished = null;
            }
            return position[position.Length-1];
        }
        else
        {
            float d = 0;
            int i = 1;
            // Adds segment lengths until the sum reaches t, then steps back from position[i] by
            // the overshoot d - t; with unit segments and t = 2.5 the loop stops at i = 3 with d =
            // 3, giving a point 0.5 short of position[3].
            for (; i < distance.Length; i++)
            {
                d += distance[i];
                if (d >= t)
                {
                    break;
                }
            }
            return position[i] - (position[i] - position[i - 1]).normalized * (d - t);
        }
    }

    /// <summary>
    /// 轨迹末端
    /// </summary>
    public Vector3 EndPoint()
    {
        return position[position.Length - 1];
    }

    public int Factorial(int n)
    {
        if (n == 0)
            return 1;

        int t = 1;
        for (int i = 1; i <= n; i++)
        {
            t *= i;
        }
        return t;
    }

    /// <summary>
    /// 将坐标轴做变换
    /// </summary>
    /// <param name="pos">位移</param>
    /// <param name="rot">旋转</param>
    /// <returns></returns>
    public Vector3[] TransformPosition(Vector3 pos, Quaternion rot)
    {
        Vector3[] arr = new Vector3[position.Length];
        for (int i = 0; i < position.Length; i++)
        {
            // Rotates each sample about the origin and then offsets it, which places the locally
            // sampled curve in another frame for the play-mode gizmo.
            arr[i] = rot * position[i] + pos;
        }
        return arr;
    }

    /// <summary>
    /// Only the control data, sample count and duration are passed on; the sampled distance and
    /// position arrays are not.
    /// </summary>
    public BezierData Clone()
    {
        return new BezierData()
        {
            points = this.points,
            points_pos = this.points_pos,
            lineCount = this.lineCount,
            duration = this.duration,
        };
    }
}
