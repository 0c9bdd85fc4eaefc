/*
 * Carries a rowing on/off flag and the CharacterControl it applies to, raised under the string
 * held in Name.
 */
using Hello.Framework;

public class RowingChangeEvent : GameEvent
{
    public const string Name = "ROWING_CHANGE_EVT";

    public bool isRowing;

	public CharacterControl characterCtrl;

	public RowingChangeEvent(bool _isRowing, CharacterControl characterCtrl) : base("ROWING_CHANGE_EVT")
	{
		isRowing = _isRowing;
		this.characterCtrl = characterCtrl;
	}
}
