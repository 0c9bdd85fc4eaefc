/*
 * Carries a swimming on/off flag and the CharacterControl it applies to, raised under the string
 * held in Name.
 */
using Hello.Framework;

public class SwimingChangeEvent : GameEvent
{
    public const string Name = "SWIM_CHANGE_EVT";

    public bool isSwiming;

	public CharacterControl characterCtrl;

	public SwimingChangeEvent(bool _isSwiming, CharacterControl characterCtrl) : base("SWIM_CHANGE_EVT")
	{
		isSwiming = _isSwiming;
		this.characterCtrl = characterCtrl;
	}
}
