/// <summary>
/// How an obstacle's animation is played (ObstacleComponentFieldInfo.animType); saved as an int. No value is named by the game yet.
/// </summary>
public enum ObstacleAnimType
{
}
