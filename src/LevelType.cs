/// <summary>
/// The kind of target a level plays (LevelModelManager.type): obstacles, enemies (the shooting mode), a boss, fish.
/// </summary>
public enum LevelType
{
    GetObstacle,
    Enemy,
    Boss,
    Fish,
}
