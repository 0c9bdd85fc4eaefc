using System;

/// <summary>
/// What sets an obstacle's several animations going (ObstacleComponentFieldInfo.multiAnimTriggerData).
/// It holds no setting that the game reads yet: copying one (SetData, on saving and loading a plan) carries nothing.
/// </summary>
[Serializable]
public class ObstacleMultiAnimTriggerData
{
    public void SetData(ObstacleMultiAnimTriggerData data)
    {
    }
}
