/// <summary>
/// The way a swipe goes, none for no swipe (Enemy.GetNpcPassDir: the swipe that passes an enemy).
/// </summary>
public enum SwipeDir
{
    None,
    Up,
    Left,
    Right,
}
