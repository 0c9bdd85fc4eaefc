using System;

/// <summary>
/// An obstacle's further settings (ObstacleComponentFieldInfo.moreDataList).
/// It holds no setting that the game reads yet: copying one (SetData, on saving and loading a plan) carries nothing.
/// </summary>
[Serializable]
public class ObstacleMoreData
{
    public void SetData(ObstacleMoreData data)
    {
    }
}
