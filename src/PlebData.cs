using System;

/// <summary>
/// The saved record of a minion obstacle (PlebObstacle.GetData). It holds no setting that the game reads yet.
/// </summary>
[Serializable]
public class PlebData
{
}
