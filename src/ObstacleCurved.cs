using System;

/// <summary>
/// How an obstacle's path curves (ObstacleComponentFieldInfo.obstacleCurved).
/// It holds no setting that the game reads yet: copying one (SetData, on saving and loading a plan) carries nothing.
/// </summary>
[Serializable]
public class ObstacleCurved
{
    public void SetData(ObstacleCurved data)
    {
    }
}
