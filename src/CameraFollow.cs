using UnityEngine;

/// <summary>
/// The game camera: stays distance behind and height above its target (a point on the player), turning with it, each
/// reached with its damping, and looks at it; shakeOffset is added on top. Camera zones replace these settings for a
/// while (replaceCameraParam) and restore them (RestoreCameraParam).
/// </summary>
public class CameraFollow : MonoBehaviour
{
    public static CameraFollow Instance;

    public Camera cam;

    // What the camera follows, and the holder of the camera's own animation (its child "Main Camera" is the camera).
    public Transform target;
    public Transform animTrans;

    public int MaxFOV = 70;
    public float distance = 10.0f;
    public float height = 5.0f;
    public float shiftAngle = 0f;
    // The height above the target the camera looks at, going to targetLookHeight.
    public float lookHeight = 0f;
    public float targetLookHeight = 0f;
    public float heightDamping = 2.0f;
    public float shiftDamping = 3.0f;
    public float distanceDamping = 10.0f;
    // The camera moves with the target (else it stays where it is and only looks at it).
    public bool isFollowTarget = true;
    public float lerpDamping = 1.0f;
    // The camera turns with the target.
    public bool isAutoRotate = true;

    public Vector3 shakeOffset;

    // The view and target pose a zone asked for, with their dampings, and the settings before the last zone.
    CameraParam wanted;
    CameraParam preParam;
    float curDistance, curHeight, curAngle;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        Snap();
    }

    void LateUpdate()
    {
        if (target == null)
            return;
        float dt = Time.deltaTime;
        if (wanted != null)
        {
            if (wanted.fileOfView > 0)
                cam.fieldOfView = Mathf.Lerp(cam.fieldOfView, wanted.fileOfView, wanted.fieldOfViewDamping * dt);
            if (wanted.farClipPlane > 0)
                cam.farClipPlane = Mathf.Lerp(cam.farClipPlane, wanted.farClipPlane, wanted.farDamping * dt);
            target.localPosition = Vector3.Lerp(target.localPosition, wanted.targetPos, wanted.targetPosDamping * dt);
            target.localRotation = Quaternion.Slerp(target.localRotation, Quaternion.Euler(wanted.targetRot), wanted.targetRotDamping * dt);
        }
        lookHeight = Mathf.Lerp(lookHeight, targetLookHeight, lerpDamping * dt);
        if (isFollowTarget)
        {
            curAngle = Mathf.LerpAngle(curAngle, WantedAngle(), shiftDamping * dt);
            curHeight = Mathf.Lerp(curHeight, target.position.y + height, heightDamping * dt);
            curDistance = Mathf.Lerp(curDistance, distance, distanceDamping * dt);
        }
        Place();
    }

    float WantedAngle()
    {
        return shiftAngle + (isAutoRotate ? target.eulerAngles.y : 0f);
    }

    // Puts the camera where its settings ask at once.
    void Snap()
    {
        if (target == null)
            return;
        curAngle = WantedAngle();
        curHeight = target.position.y + height;
        curDistance = distance;
        Place();
    }

    void Place()
    {
        if (isFollowTarget)
        {
            Vector3 pos = target.position - Quaternion.Euler(0, curAngle, 0) * Vector3.forward * curDistance;
            pos.y = curHeight;
            transform.position = pos + shakeOffset;
        }
        transform.LookAt(target.position + Vector3.up * lookHeight);
    }

    /// <summary>
    /// Takes a zone's settings, keeping the ones they replace for RestoreCameraParam; with damping the camera moves to
    /// them at their dampings, else at once.
    /// </summary>
    public void replaceCameraParam(CameraParam param, bool isDamping)
    {
        preParam = Current();
        Apply(param, isDamping);
    }

    /// <summary>
    /// Goes back to the settings the last zone replaced: moving there at the given dampings when useDamping is set, else at
    /// once.
    /// </summary>
    public void RestoreCameraParam(CameraParam damping, bool useDamping)
    {
        if (preParam == null)
            return;
        CameraParam param = preParam;
        preParam = null;
        if (useDamping)
        {
            param.distanceDamping = damping.distanceDamping;
            param.shiftDamping = damping.shiftDamping;
            param.heightDamping = damping.heightDamping;
            param.targetPosDamping = damping.targetPosDamping;
            param.targetRotDamping = damping.targetRotDamping;
            param.fieldOfViewDamping = damping.fieldOfViewDamping;
            param.farDamping = damping.farDamping;
        }
        Apply(param, useDamping);
    }

    /// <summary>
    /// Gives another camera (one taking over from this) this camera's pose and view.
    /// </summary>
    public void SetCameraParam(Camera other)
    {
        other.transform.position = cam.transform.position;
        other.transform.rotation = cam.transform.rotation;
        other.fieldOfView = cam.fieldOfView;
        other.farClipPlane = cam.farClipPlane;
    }

    CameraParam Current()
    {
        CameraParam param = new CameraParam();
        param.distance = distance;
        param.height = height;
        param.shiftAngle = shiftAngle;
        param.distanceDamping = distanceDamping;
        param.shiftDamping = shiftDamping;
        param.heightDamping = heightDamping;
        param.lerpDamping = lerpDamping;
        param.isFollowTarget = isFollowTarget;
        param.isAutoRotate = isAutoRotate;
        param.fileOfView = cam.fieldOfView;
        param.farClipPlane = cam.farClipPlane;
        param.targetPos = target.localPosition;
        param.targetRot = target.localEulerAngles;
        return param;
    }

    void Apply(CameraParam param, bool isDamping)
    {
        distance = param.distance;
        height = param.height;
        shiftAngle = param.shiftAngle;
        distanceDamping = param.distanceDamping;
        shiftDamping = param.shiftDamping;
        heightDamping = param.heightDamping;
        lerpDamping = param.lerpDamping;
        isFollowTarget = param.isFollowTarget;
        isAutoRotate = param.isAutoRotate;
        wanted = param;
        HowinLog.Log("CameraFollow: distance " + distance + ", height " + height);
        if (!isDamping)
        {
            if (param.fileOfView > 0)
                cam.fieldOfView = param.fileOfView;
            if (param.farClipPlane > 0)
                cam.farClipPlane = param.farClipPlane;
            target.localPosition = param.targetPos;
            target.localRotation = Quaternion.Euler(param.targetRot);
            Snap();
        }
    }
}
