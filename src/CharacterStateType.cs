/// <summary>
/// The character's state (CharacterStateChangeEvent). No value is named by the game yet.
/// </summary>
public enum CharacterStateType
{
}
