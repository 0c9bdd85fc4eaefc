/// <summary>
/// What an obstacle's key-frame animation does (KeyframeAnimAttribute.keyframeAnimType); saved as an int. No value is named by the game yet.
/// </summary>
public enum KeyframeAnimType
{
}
