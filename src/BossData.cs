using System;

/// <summary>
/// The saved record of a boss obstacle (BossObstacle.GetData). It holds no setting that the game reads yet.
/// </summary>
[Serializable]
public class BossData
{
}
