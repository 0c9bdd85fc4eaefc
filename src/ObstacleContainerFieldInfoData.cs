using System;
using UnityEngine;

/// <summary>
/// The saved record of an obstacle container (ObstacleContainerFieldInfo, through ObstacleGroupTransition), its enums kept
/// as ints.
/// </summary>
[Serializable]
public class ObstacleContainerFieldInfoData
{
    public int containerId;
    public int type;
    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.identity;
    public Vector3 localScale = Vector3.one;
    public bool openDistanceMode;
    public Vector3 center;
    public Vector3 size;
    public int activeType;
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
