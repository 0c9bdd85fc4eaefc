/// <summary>
/// How an obstacle or container is set going (ObstacleComponentFieldInfo, ObstacleContainerFieldInfo); saved as an int. No value is named by the game yet.
/// </summary>
public enum ActiveType
{
}
