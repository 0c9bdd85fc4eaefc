using UnityEngine;

/// <summary>
/// A framing of the follow camera (CameraFollow.replaceCameraParam): distance, height and angle behind the target, the
/// view's field and far plane (0 leaves them as they are), the target's local pose, and how fast each is reached.
/// </summary>
public class CameraParam
{
    public float distance;
    public float height;
    public float shiftAngle;
    public float distanceDamping;
    public float shiftDamping;
    public float heightDamping;
    public float lerpDamping;
    public float fileOfView;
    public float farClipPlane;
    public float targetPosDamping;
    public float targetRotDamping;
    public float fieldOfViewDamping;
    public float farDamping;
    public bool isFollowTarget;
    public bool isAutoRotate;
    public Vector3 targetPos;
    public Vector3 targetRot;
}
