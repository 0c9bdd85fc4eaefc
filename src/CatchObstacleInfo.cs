using System;

/// <summary>
/// The pose of what an obstacle catches the player with (ObstacleComponentFieldInfo.catchObsInfo), as its record has it.
/// </summary>
[Serializable]
public class CatchObstacleInfo : CatchObstacleInfoData
{
}
