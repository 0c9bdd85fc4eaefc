using System;
using UnityEngine;

/// <summary>
/// The saved enemy container of an obstacle plan (EnemyContainer, through ObstacleGroupTransition): its place, its id,
/// the player's distance that sets its spawn points going, and the hold its enemies keep.
/// </summary>
[Serializable]
public class EnemyContainerData
{
    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.identity;
    public Vector3 localScale = Vector3.one;
    public int containerID;
    public float activeDistance;
    public float keepDistance;
    public float keepDuration;
    public float keepSpeed;
}
