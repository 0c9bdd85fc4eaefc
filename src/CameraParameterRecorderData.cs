using System;
using UnityEngine;

/// <summary>
/// The saved camera zone of an obstacle plan (CameraParameterRecorder, through ObstacleGroupTransition): its name and
/// place, and the camera settings, dampings and restore choices it applies, its type kept as an int.
/// </summary>
[Serializable]
public class CameraParameterRecorderData
{
    public string name;
    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.identity;
    public Vector3 localScale = Vector3.one;
    public int type;
    public float distance;
    public float height;
    public float shiftAngle;
    public float distanceDamping;
    public float heightDamping;
    public float shiftDamping;
    public bool isFollowTarget;
    public float lerpDamping;
    public bool isAutoRotate;
    public bool restorePreParam;
    public float fileOfView;
    public float farClipPlane;
    public Vector3 targetPos;
    public Vector3 targetRot;
    public float targetPosDamping;
    public float targetRotDamping;
    public float fieldOfViewDamping;
    public float farDamping;
    public bool restoreDemping;
}
