/// <summary>
/// The way the player last swiped to turn (CharacterControl.turnInput): none yet, left or right.
/// </summary>
public enum TurnDir
{
    None,
    Left,
    Right,
}
