using UnityEngine;

namespace HowinGame
{
    /// <summary>
    /// Draws a spline's way (logic) in the editor's scene view.
    /// </summary>
    public class HowinSplineDraw : MonoBehaviour
    {
        public HowinSplineLogic logic;

        void OnDrawGizmos()
        {
            if (logic == null || logic.pointList.Count == 0)
                return;
            Gizmos.color = Color.green;
            for (float t = 0; t < logic.duration; t += 0.1f)
                Gizmos.DrawLine(logic.GetPos(t), logic.GetPos(t + 0.1f));
        }
    }
}
