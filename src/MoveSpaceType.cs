/// <summary>
/// The space an obstacle moves in (ObstacleComponentFieldInfo.spaceType); saved as an int. No value is named by the game yet.
/// </summary>
public enum MoveSpaceType
{
}
