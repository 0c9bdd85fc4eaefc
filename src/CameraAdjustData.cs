/*
 * Holds CameraFollow's tuning values together with the target's local pose and the Main Camera's
 * field of view and far clip plane, so a camera setup can be captured and applied again. Serialize
 * copies values from a CameraFollow into these fields, and Deserialize writes them back into one.
 * Position and rotation are stored as float arrays of length 3 and 4.
 */
using UnityEngine;

public class CameraAdjustData
{
    public int MaxFOV = 70;
    public float distance = 10.0f;
    public float height = 5.0f;
    public float shiftAngle = 0f;
    public float lookHeight = 0f;
    public float targetLookHeight = 0f;
    public float heightDamping = 2.0f;
    public float shiftDamping = 3.0f;
    public float distanceDamping = 10.0f;
    public bool isFollowTarget = true;
    public float lerpDamping = 1.0f;
    public bool isAutoRotate = true;
    public int id;
    public float[] targetPos;
    public float[] targetRot;
    public float fieldOfView;
    public float farClipPlane;

    public void Serialize(CameraFollow cameraFollow)
    {
        this.MaxFOV = cameraFollow.MaxFOV;
        Transform target = cameraFollow.target;
        // The pose is split into plain float arrays, which Deserialize turns back into a Vector3
        // and a Quaternion.
        this.targetPos = new float[3] { target.localPosition.x, target.localPosition.y, target.localPosition.z };
        this.targetRot = new float[4] { target.localRotation.x, target.localRotation.y, target.localRotation.z, target.localRotation.w };
        this.distance = cameraFollow.distance;
        this.height = cameraFollow.height;
        shiftAngle = cameraFollow.shiftAngle;
        this.lookHeight = cameraFollow.lookHeight;
        this.targetLookHeight = cameraFollow.targetLookHeight;
        this.heightDamping = cameraFollow.heightDamping;
        this.shiftDamping = cameraFollow.shiftDamping;
        this.distanceDamping = cameraFollow.distanceDamping;
        this.isFollowTarget = cameraFollow.isFollowTarget;
        this.lerpDamping = cameraFollow.lerpDamping;
        this.isAutoRotate = cameraFollow.isAutoRotate;
        // Find with a plain name searches only the direct children of animTrans, so a child named
        // "Main Camera" must exist there; otherwise Find returns null and the GetComponent call
        // throws.
        fieldOfView = cameraFollow.animTrans.Find("Main Camera").GetComponent<Camera>().fieldOfView;
        farClipPlane = cameraFollow.animTrans.Find("Main Camera").GetComponent<Camera>().farClipPlane;
    }

    public void Deserialize(CameraFollow cameraFollow)
    {
        cameraFollow.MaxFOV = this.MaxFOV;
        // A missing or wrongly sized array leaves the target's current local position or rotation
        // unchanged, while every other field is still applied.
        if (this.targetPos != null && this.targetPos.Length == 3)
        {
            cameraFollow.target.localPosition = new Vector3(this.targetPos[0], this.targetPos[1], this.targetPos[2]);
        }
        if (this.targetRot != null && this.targetRot.Length == 4)
        {
            cameraFollow.target.localRotation = new Quaternion(this.targetRot[0], this.targetRot[1], this.targetRot[2], this.targetRot[3]);
        }
        cameraFollow.distance = this.distance;
        cameraFollow.height = this.height;
        cameraFollow.targetLookHeight = this.targetLookHeight;
        cameraFollow.shiftAngle = this.shiftAngle;
        cameraFollow.lookHeight = this.lookHeight;
        cameraFollow.heightDamping = this.heightDamping;
        cameraFollow.shiftDamping = this.shiftDamping;
        cameraFollow.distanceDamping = this.distanceDamping;
        cameraFollow.isFollowTarget = this.isFollowTarget;
        cameraFollow.lerpDamping = this.lerpDamping;
        cameraFollow.isAutoRotate = this.isAutoRotate;
        cameraFollow.animTrans.Find("Main Camera").GetComponent<Camera>().fieldOfView = this.fieldOfView;
        cameraFollow.animTrans.Find("Main Camera").GetComponent<Camera>().farClipPlane = this.farClipPlane;
    }
}
