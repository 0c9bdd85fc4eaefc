/*
 * An event with no payload, raised under the string held in Name.
 */
using Hello.Framework;

public class CharacterFlyByItemEvent : GameEvent
{
    public const string Name = "CHARACTER_USE_FLY_EVT";

	public CharacterFlyByItemEvent() : base("CHARACTER_USE_FLY_EVT")
	{
	}
}
