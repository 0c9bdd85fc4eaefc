/*
 * Carries the new CharacterStateType together with the CharacterControl whose state changed; the
 * constructor's type argument fills characterStateType.
 */
using Hello.Framework;

public class CharacterStateChangeEvent : GameEvent
{
    public const string Name = "CHARACTER_STATE_CHANGE_EVT";

    public CharacterStateType characterStateType;

    public CharacterControl playerControl;

    public CharacterStateChangeEvent(CharacterStateType type, CharacterControl playerControl) : base("CHARACTER_STATE_CHANGE_EVT")
    {
        characterStateType = type;
        this.playerControl = playerControl;
    }
}
