using System;

/// <summary>
/// What an obstacle does to the player besides stopping it (ObstacleComponentFieldInfo.obstacleDebuff).
/// It holds no setting that the game reads yet: copying one (SetData, on saving and loading a plan) carries nothing.
/// </summary>
[Serializable]
public class ObstacleDebuff
{
    public void SetData(ObstacleDebuff data)
    {
    }
}
