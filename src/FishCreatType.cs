/// <summary>
/// Where a river fish came from (FishSplineControl.creatType): the road's fish groups, or a bonus round.
/// </summary>
public enum FishCreatType
{
    道路,
    奖励关,
}
