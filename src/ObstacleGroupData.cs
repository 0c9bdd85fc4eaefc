using System;

/// <summary>
/// A saved obstacle plan of a road piece.
/// </summary>
[Serializable]
public class ObstacleGroupData
{
}
