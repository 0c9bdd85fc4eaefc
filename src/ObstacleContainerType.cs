/// <summary>
/// The kind of an obstacle container (ObstacleContainerFieldInfo.type); saved as an int. No value is named by the game yet.
/// </summary>
public enum ObstacleContainerType
{
}
