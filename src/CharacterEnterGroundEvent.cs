/*
 * Carries the Ground entered; the constructor never sets playerControl, so it stays null unless
 * assigned afterwards.
 */
using Hello.Framework;

public class CharacterEnterGroundEvent : GameEvent
{
    public const string Name = "CHARACTER_ENTER_GROUND_EVT";

    public Ground ground;

    public CharacterControl playerControl;

    public CharacterEnterGroundEvent(Ground ground) : base("CHARACTER_ENTER_GROUND_EVT")
    {
        this.ground = ground;
    }
}
