/// <summary>
/// How an obstacle behaves toward the player (ObstacleComponentFieldInfo.aiType); saved as an int. No value is named by the game yet.
/// </summary>
public enum AIType
{
}
