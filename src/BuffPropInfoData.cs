using System;
using UnityEngine;

/// <summary>
/// The saved record of a buff prop of an obstacle plan (BuffPropInfo, through ObstacleGroupTransition), its kind kept as
/// an int.
/// </summary>
[Serializable]
public class BuffPropInfoData
{
    public int type;
    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.identity;
    public Vector3 localScale = Vector3.one;
    public int spawnID;
    public float buffKeepDuration;
    public float showRate;
    public Vector3 colliderSize;
    public bool isShow;
}
