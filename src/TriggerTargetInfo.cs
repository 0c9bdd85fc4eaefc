using System;

/// <summary>
/// The trigger zone an obstacle sets going (ObstacleComponentFieldInfo.triggerTargetInfo): the same place and box as
/// its record.
/// </summary>
[Serializable]
public class TriggerTargetInfo : TriggerTargetData
{
}
