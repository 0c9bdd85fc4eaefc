/// <summary>
/// How the character died (CharacterGetDeathEvent). No value is named by the game yet.
/// </summary>
public enum DeathType
{
}
