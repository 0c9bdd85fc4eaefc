/// <summary>
/// The state of a bottom shortcut: something to equip, nothing to equip, the current entry can be upgraded, or neither.
/// </summary>
public enum UIMainBottomButtonType
{
    Equiped,
    Unequiped,
    Upgrade,
    Normal,
}
