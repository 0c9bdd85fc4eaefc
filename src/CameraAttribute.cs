using UnityEngine;

/// <summary>
/// Serializable so these camera settings can be edited in the Unity inspector.
/// </summary>
[System.Serializable]

/// <summary>
/// 相机属性，用于相机运动中
/// </summary>
public class CameraAttribute
{
    public Color backgroundColor;					//背景色
    public float fieldOfView;						//视野角度
    public LayerMask cullingMask;					//渲染层
}
