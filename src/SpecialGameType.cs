/// <summary>
/// The kind of special game (SpecialGameEvent). No value is named by the game yet.
/// </summary>
public enum SpecialGameType
{
}
