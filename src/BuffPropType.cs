/// <summary>
/// The kind of a buff prop (BuffPropInfo.type); saved as an int. No value is named by the game yet.
/// </summary>
public enum BuffPropType
{
}
