using System;

/// <summary>
/// How an obstacle's several animations are chosen (ObstacleComponentFieldInfo.multiAnimDef).
/// It holds no setting that the game reads yet: copying one (SetData, on saving and loading a plan) carries nothing.
/// </summary>
[Serializable]
public class ObstacleMultiAnimDef
{
    public void SetData(ObstacleMultiAnimDef data)
    {
    }
}
