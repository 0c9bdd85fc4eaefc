using System;
using UnityEngine;

/// <summary>
/// An obstacle's key-frame animation: the frame of its clip that meets the player, the clips the player and the obstacle
/// play, and where on the road it happens. Its record is KeyframeAnimAttributeData.
/// </summary>
[Serializable]
public class KeyframeAnimAttribute
{
    public KeyframeAnimType keyframeAnimType;
    public int keyframe;
    public int totalFrame;
    public float time;
    public string runAnimName;
    public string keyframeAnimName;
    public float playerSpeed;
    public int wayPointIndex;
    public float deltaDistance;
    public Vector3 position;
}
