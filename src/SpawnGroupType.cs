/// <summary>
/// How a pickup group lays its pickups (PickupSpawnGroup.spawnGroupType); saved as an int. No value is named by the game yet.
/// </summary>
public enum SpawnGroupType
{
}
