/*
 * Carries an amount of damage as a float under Name.
 */
using Hello.Framework;

public class CharacterGetHurtEvent : GameEvent
{
    public const string Name = "CHARACTER_GET_HURT_EVT";

    public float damage;

	public CharacterGetHurtEvent(float damage) : base("CHARACTER_GET_HURT_EVT")
	{
		this.damage = damage;
	}
}
