/// <summary>
/// How the cat boss picks the lane of a throw (CommonBossThrowTrackData.throwMode): any lane, the player's, or another.
/// </summary>
public enum ThrowMode
{
    随机,
    与主角同道,
    与主角不同道,
}
