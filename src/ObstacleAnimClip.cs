using System;
using UnityEngine;

/// <summary>
/// A clip an obstacle plays: its name, speed and wrap mode. Its record is ObstacleAnimClipData.
/// </summary>
[Serializable]
public class ObstacleAnimClip
{
    public string name;
    public float speed = 1f;
    public WrapMode wrapMode;
}
