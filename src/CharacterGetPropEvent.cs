/*
 * Carries the character that picked up a prop, the prop's PropSpawnType, and a duration that is
 * zero when the argument is omitted.
 */
using Hello.Framework;

public class CharacterGetPropEvent : GameEvent
{
    public const string Name = "CHARACTER_GET_PROP_EVT";

    public CharacterControl characterCtrl;

    public PropSpawnType propType;

    public float duration;

	public CharacterGetPropEvent(CharacterControl characterCtrl, PropSpawnType propType, float duration = 0f) : base("CHARACTER_GET_PROP_EVT")
	{
		this.characterCtrl = characterCtrl;
		this.propType = propType;
		this.duration = duration;
	}
}
