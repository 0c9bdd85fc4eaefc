using System;

/// <summary>
/// One of an obstacle's several animations (ObstacleComponentFieldInfo.multiAnimList).
/// It holds no setting that the game reads yet: copying one (SetData, on saving and loading a plan) carries nothing.
/// </summary>
[Serializable]
public class ObstacleMultiAnimData
{
    public void SetData(ObstacleMultiAnimData data)
    {
    }
}
