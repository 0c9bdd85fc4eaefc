using System;
using UnityEngine;

/// <summary>
/// The saved key-frame animation of an obstacle (KeyframeAnimAttribute), its type kept as an int.
/// </summary>
[Serializable]
public class KeyframeAnimAttributeData
{
    public int keyframeAnimType;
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
