using System;
using UnityEngine;

/// <summary>
/// The saved record of a prop of an obstacle plan (PropSpawnInfo, through ObstacleGroupTransition).
/// </summary>
[Serializable]
public class PropSpawnInfoData
{
    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.identity;
    public Vector3 localScale = Vector3.one;
    public int spawnID;
    public float duration;
    public float colliderRadius;
    public float showRate;
    public bool isShow;
}
