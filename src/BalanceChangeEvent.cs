/*
 * Carries a balance on/off flag and the CharacterControl it applies to, raised under the string
 * held in Name.
 */
using Hello.Framework;

public class BalanceChangeEvent : GameEvent
{
    public const string Name = "BALANCE_CHANGE_EVT";

    public bool isBalance;

	public CharacterControl characterCtrl;

	public BalanceChangeEvent(bool _isBalance, CharacterControl characterCtrl) : base("BALANCE_CHANGE_EVT")
	{
		isBalance = _isBalance;
		this.characterCtrl = characterCtrl;
	}
}
