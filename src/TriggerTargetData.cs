using System;
using UnityEngine;

/// <summary>
/// The saved trigger zone an obstacle sets going (ObstacleComponentFieldInfoData.triggerTargetInfo): its place and box.
/// </summary>
[Serializable]
public class TriggerTargetData
{
    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.identity;
    public Vector3 localScale = Vector3.one;
    public Vector3 center;
    public Vector3 size;
}
