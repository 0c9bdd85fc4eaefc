/*
 * Carries the DeathType of a character's death under the string held in Name.
 */
using Hello.Framework;

public class CharacterGetDeathEvent : GameEvent
{
    public const string Name = "CHARACTER_GET_DEATH_EVT";

    public DeathType deathType;

	public CharacterGetDeathEvent(DeathType _deathType) : base("CHARACTER_GET_DEATH_EVT")
	{
		deathType = _deathType;
	}
}
