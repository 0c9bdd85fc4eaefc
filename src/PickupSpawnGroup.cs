using UnityEngine;

/// <summary>
/// A group of pickups on an obstacle plan (placed by its own transform): how it lays them (at a point or along spline
/// points), which pickup and how many of them are fruit. Its record is PickupSpawnGroupData (ObstacleGroupTransition).
/// </summary>
public class PickupSpawnGroup : MonoBehaviour
{
    public int containerId;
    public SpawnGroupType spawnGroupType;
    public Vector3 position;
    public SpawnType spawnType;
    public int spawnID;
    public float fruitRate;
    public bool isAllFruit;
    public int minFruitIndex;
    public int maxFruitIndex;
    public bool isTriggerCreate;
    public Vector3[] splinePointsPos;
}
