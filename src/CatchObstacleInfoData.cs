using System;
using UnityEngine;

/// <summary>
/// The saved pose of what an obstacle catches the player with (ObstacleComponentFieldInfoData.catchObsInfo).
/// </summary>
[Serializable]
public class CatchObstacleInfoData
{
    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.identity;
    public Vector3 localScale = Vector3.one;
}
