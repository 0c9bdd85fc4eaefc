/*
 * Drives an animated win camera: a child Camera follows this GameObject's Animation clip and, when
 * useTarget is set, turns each frame to look at either CameraFollow's target or a child named
 * "target". PauseAnimation hands the child camera to CameraFollow, disables the main camera and
 * holds the clip at its first frame. ShowStory and StoryCallBack pair up to freeze the clip and
 * the player during a speech dialog, then resume both.
 */
using UnityEngine;
using LibDorroLin;

public class WinCamera : MonoBehaviour {
    [UniName("跟随主角")]
    public bool isFollowPlayer = true;
    [UniName("使用注视点")]
    public bool useTarget = false;

    private Animation ani;
    private Camera cam;

    private Transform target;

    public delegate void HideNpcEvent();
    public HideNpcEvent hideNpcEvt;
    // Use this for initialization
    void Start () {
        ani = GetComponent<Animation>();
        cam = GetComponentInChildren<Camera>();
        if (isFollowPlayer)
            target = CameraFollow.Instance.target;
        else
            target = transform.Find("target");
	}
	
	void LateUpdate () {
        // Runs in LateUpdate so the look-at overrides the rotation the animation applied this
        // frame.
        if (useTarget)
            cam.transform.LookAt(target);
	}

    public void PauseAnimation() {
        // Fetched again because this may be called before Start has run.
        ani = GetComponent<Animation>();
        cam = GetComponentInChildren<Camera>();
        CameraFollow.Instance.SetCameraParam(cam);
        Camera.main.gameObject.SetActive(false);
        // Rewinding, playing, sampling and stopping poses the camera at the clip's first frame and
        // leaves the clip stopped.
        ani[ani.clip.name].time = 0f;
        ani.Play(ani.clip.name);
        ani.Sample();
        ani.Stop();
    }

    private void ShowStory() {
        // Only happens outside a run started from the game and after the level is complete.
        if (!GameControl.instance.isRunFromGame && LevelModelManager.Instance.IsLevelComplete()) {
            ani[ani.clip.name].speed = 0;
            PlayerControl.Instance.StopRun();

            // Passes the negated level ID; StoryCallBack runs when the dialog finishes.
            UISpeak.Show(-LevelModelManager.Instance.levelID, StoryCallBack, null);
            
        }
    }

    private void StoryCallBack() {
        ani[ani.clip.name].speed = 1;
        PlayerControl.Instance.RestRun();
    }

    public void PlayAnimation() {
        ani.Play(ani.clip.name);
    }

    public void PlayHappy() {
        // The finish flag is set before the finish animation starts.
        LevelModelManager.Instance.isLevelFinish = true;
        LevelModelManager.Instance.PlayFinishAni();
    }

    public void HideNpc() {
        if (hideNpcEvt != null) {
            hideNpcEvt();
            // Cleared after invoking, so each subscription fires at most once.
            hideNpcEvt = null;
        }
    }

    private void Account() {

    }
}
