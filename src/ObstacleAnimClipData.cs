using System;

/// <summary>
/// The saved clip of an obstacle (ObstacleAnimClip), its wrap mode kept as an int.
/// </summary>
[Serializable]
public class ObstacleAnimClipData
{
    public string name;
    public float speed = 1f;
    public int wrapMode;
}
