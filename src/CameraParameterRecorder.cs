/*
 * Pushes a set of camera-follow settings to the CameraFollow singleton when the player enters this
 * object's trigger, or when TriggerResult is called directly. The trigger route needs a collider
 * tagged "Player" whose GameObject is also named exactly "Player". TriggerResult either sends a
 * full CameraParam built from the public fields, or, when restorePreParam is set, asks
 * CameraFollow to restore earlier settings using only the damping values.
 */
using UnityEngine;

public class CameraParameterRecorder : MonoBehaviour {
    public enum CameraRecorderType {
        仅适用当前障碍方案,
        适用于所有障碍方案,
    }
    public CameraRecorderType type;
    public float distance = 8.99f;
    public float height = 3.45f;
    public float shiftAngle = 0f;
    public float distanceDamping = 10f;
    public float heightDamping = 1f;
    public float shiftDamping = 3f;
    public bool isFollowTarget = true;
    public float lerpDamping = 1f;
    public float fileOfView = 0f;
    public float farClipPlane = 0f;
    public Vector3 targetPos;
    public Vector3 targetRot;
    public float targetPosDamping = 10f;
    public float targetRotDamping = 3f;
    public float fieldOfViewDamping = 10;
    public float farDamping = 10f;
    public bool isAutoRotate = true;
    public bool restorePreParam = false;
    public bool restoreDemping = false;
    private void OnTriggerEnter(Collider other) {
        // An ObstacleComponent on this same object turns off the trigger route entirely, though
        // TriggerResult can still be called from code.
        if (GetComponent<ObstacleComponent>()) return;
        if (other.CompareTag("Player")) {
            if (other.gameObject.name == "Player") {
                TriggerResult();
            }
        }
    }
    public void TriggerResult() {
        // Skips the camera change once a level-mode run is complete; the null checks
        // short-circuit, so a missing GameControl or LevelModelManager does not block the change.
        if (GameControl.instance != null && GameControl.instance.isLevelMode && LevelModelManager.Instance != null && LevelModelManager.Instance.isComplete)
            return;
        // Without a CameraFollow instance the call does nothing, including the restore branch.
        if (CameraFollow.Instance != null) {
            if (!restorePreParam) {

                CameraParam param = new CameraParam();
                param.distance = this.distance;
                param.height = this.height;
                param.shiftAngle = this.shiftAngle;
                param.distanceDamping = this.distanceDamping;
                param.shiftDamping = this.shiftDamping;
                param.isFollowTarget = this.isFollowTarget;
                param.heightDamping = this.heightDamping;
                param.lerpDamping = this.lerpDamping;
                param.isAutoRotate = this.isAutoRotate;
                param.fileOfView = this.fileOfView;
                param.farClipPlane = this.farClipPlane;
                param.targetPos = this.targetPos;
                param.targetRot = this.targetRot;
                param.targetPosDamping = targetPosDamping;
                param.targetRotDamping = targetRotDamping;
                param.fieldOfViewDamping = this.fieldOfViewDamping;
                param.farDamping = this.farDamping;
                // Each call builds a new CameraParam, so changing these fields later does not
                // affect a parameter set already handed over.
                CameraFollow.Instance.replaceCameraParam(param, true);
            } else {
                RestoreCameraParam();
            }
        }
    }
    /// <summary>
    /// Only the seven damping values are copied; distance, height, angle and target fields stay at
    /// CameraParam defaults, so this supplies how fast the restore happens, not what it restores
    /// to.
    /// </summary>
    public void RestoreCameraParam() {
        CameraParam param = new CameraParam();
        param.distanceDamping = this.distanceDamping;
        param.shiftDamping = this.shiftDamping;
        param.heightDamping = this.heightDamping;
        param.targetPosDamping = targetPosDamping;
        param.targetRotDamping = targetRotDamping;
        param.fieldOfViewDamping = this.fieldOfViewDamping;
        param.farDamping = this.farDamping;
        // restoreDemping is forwarded as the second argument alongside the damping set.
        CameraFollow.Instance.RestoreCameraParam(param, restoreDemping);
    }
}
