/// <summary>
/// The stages of a fish bonus round (FishAwardLevelManager): none yet, waiting for a round, the river's fish leaving,
/// the round running, its fish leaving.
/// </summary>
public enum FishAwardState
{
    空,
    检测,
    进入逃离,
    生成,
    离开逃离,
}
