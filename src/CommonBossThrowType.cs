/// <summary>
/// What the cat boss throws (CommonBossThrowTrackData.throwType): a torpedo (its bombID) or waterweed (its bellID).
/// </summary>
public enum CommonBossThrowType
{
    鱼雷,
    水草,
}
