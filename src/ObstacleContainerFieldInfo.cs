using UnityEngine;

/// <summary>
/// A container of an obstacle plan that sets its obstacles going together: its place and trigger box, when it is set
/// going, and how it moves. Its record is ObstacleContainerFieldInfoData (ObstacleGroupTransition).
/// </summary>
public class ObstacleContainerFieldInfo : MonoBehaviour
{
    public int containerId;
    public ObstacleContainerType type;
    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.identity;
    public Vector3 localScale = Vector3.one;
    public bool openDistanceMode;
    public Vector3 center;
    public Vector3 size;
    public ActiveType activeType;
    public float activeDistance;
    public float moveSpeed;
    public Vector3 moveStart;
    public Vector3 moveEnd;
    public Vector3 PointB;
    public float rotationSmooth;
    public bool isLoop;
    public bool AutoClose;
    public Vector3[] splineNodePos;
    public Quaternion[] splineNodeRot;
}
