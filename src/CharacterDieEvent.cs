/*
 * An event with no payload, raised under the string held in Name.
 */
using Hello.Framework;

public class CharacterDieEvent : GameEvent
{
    public const string Name = "CHARACTER_DIE_EVT";

	public CharacterDieEvent() : base("CHARACTER_DIE_EVT")
	{
	}
}
