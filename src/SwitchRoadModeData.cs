using System;
using UnityEngine;

/// <summary>
/// The saved road-mode zone of an obstacle plan (SwitchRoadMode, through ObstacleGroupTransition): its place, its
/// trigger box and the road mode it switches to, kept as an int.
/// </summary>
[Serializable]
public class SwitchRoadModeData
{
    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.identity;
    public Vector3 localScale = Vector3.one;
    public Vector3 center;
    public Vector3 size;
    public int roadType;
}
