using UnityEngine;

namespace HowinGame
{
    /// <summary>
    /// A spline laid in the scene: its points (placed from this object) and their times, made into its way (logic) by Init.
    /// </summary>
    public class HowinSpline : MonoBehaviour
    {
        public bool isClose;
        public bool isLoop;
        public float duration;
        public HowinSplinePointVO[] points = new HowinSplinePointVO[0];
        public HowinSplineLogic logic = new HowinSplineLogic();

        public void Init()
        {
            HowinSplinePointVO[] placed = new HowinSplinePointVO[points.Length];
            for (int i = 0; i < points.Length; i++)
            {
                placed[i] = new HowinSplinePointVO(points[i]);
                placed[i].pos = transform.TransformPoint(points[i].pos);
            }
            logic.Init(isClose, isLoop, duration, HowinSplineTimeType.curDot, placed);
        }
    }
}
