using System;
using UnityEngine;

/// <summary>
/// The saved record of a pickup group (PickupSpawnGroup, through ObstacleGroupTransition): its name and transform, and
/// its settings, the enums kept as ints.
/// </summary>
[Serializable]
public class PickupSpawnGroupData
{
    public string name;
    public int containerId;
    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.identity;
    public Vector3 localScale = Vector3.one;
    public int spawnGroupType;
    public Vector3 position;
    public int spawnType;
    public int spawnID;
    public float fruitRate;
    public bool isAllFruit;
    public int minFruitIndex;
    public int maxFruitIndex;
    public bool isTriggerCreate;
    public Vector3[] splinePointsPos;
}
