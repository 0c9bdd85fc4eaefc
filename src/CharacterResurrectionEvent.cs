/*
 * An event with no payload, raised under the string held in Name.
 */
using Hello.Framework;

public class CharacterResurrectionEvent : GameEvent
{
    public const string Name = "CHARACTER_RESURRECTION_EVT";

	public CharacterResurrectionEvent() : base("CHARACTER_RESURRECTION_EVT")
	{
	}
}
