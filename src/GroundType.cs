/// <summary>
/// What the road is now (GroundManager.groundType): a boss's while a boss fights on it, else normal.
/// </summary>
public enum GroundType
{
    Normal,
    Boss,
}
