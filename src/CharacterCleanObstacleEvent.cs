/*
 * An event with no payload, raised under the string held in Name.
 */
using Hello.Framework;

public class CharacterCleanObstacleEvent : GameEvent
{
    public const string Name = "CHARACTER_INVINCIBLE_EVT";

	public CharacterCleanObstacleEvent() : base("CHARACTER_INVINCIBLE_EVT")
	{
	}
}
