/// <summary>
/// The kinds of objects SpawnManager pools: pickups (id 1 is the coin, 7 the music note), enemies (minions, bosses and
/// what bosses throw, by enemy id) and river fish (by fish id).
/// </summary>
public enum SpawnType
{
    收集物,
    小怪,
    Fish,
}
