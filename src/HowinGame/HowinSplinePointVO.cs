using System;
using UnityEngine;

namespace HowinGame
{
    /// <summary>
    /// A point of a spline: where it is and when it is reached; a control point only bends the way between the points
    /// either side of it.
    /// </summary>
    [Serializable]
    public class HowinSplinePointVO
    {
        public Vector3 pos;
        public float time;
        public bool isControl;

        public HowinSplinePointVO()
        {
        }

        public HowinSplinePointVO(HowinSplinePointVO point)
        {
            pos = point.pos;
            time = point.time;
            isControl = point.isControl;
        }
    }
}
