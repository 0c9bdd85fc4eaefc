/// <summary>
/// The kinds of objects SpawnManager pools: pickups (id 1 is the coin) and enemies (minions, bosses and what bosses
/// throw, by enemy id).
/// </summary>
public enum SpawnType
{
    收集物,
    小怪,
}
