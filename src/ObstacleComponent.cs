using UnityEngine;

/// <summary>
/// An obstacle of a road piece's obstacle plan. A camera zone on an obstacle is applied by the obstacle, not by a touch.
/// </summary>
public class ObstacleComponent : MonoBehaviour
{
}
