/// <summary>
/// The kind of prop the character picked up (CharacterGetPropEvent). No value is named by the game yet.
/// </summary>
public enum PropSpawnType
{
}
