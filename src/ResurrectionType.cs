/// <summary>
/// Where the player comes back after an obstacle ends the run (ObstacleComponentFieldInfo.resurrentType); saved as an int. No value is named by the game yet.
/// </summary>
public enum ResurrectionType
{
}
