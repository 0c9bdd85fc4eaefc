/*
 * Runs the end-of-level sequence as a state machine. OnEnable starts it, and each Update waits for
 * the player to pass the start, middle and end markers in order. Passing start switches to the win
 * camera, records the point on the track that the camera slides along, sets the finish speed and
 * centres the lane. Passing middle plays the camera animation. Passing end stops the player, plays
 * the NPC gestures and, if the level is complete, the win event and sound. After that the state is
 * State_None and Update does nothing.
 */
using UnityEngine;

public class GameOver : MonoBehaviour {
    //胜利动画
    const int State_None = 0;
    const int State_Start = 1;
    const int State_Middle = 2;
    const int State_End = 3;

    public Transform start;
    public Transform middle;
    public Transform end;
    public float speed;
    [HowinInspectorTag("NPC")]
    [HowinInspectorLabel("npc animation")]
    public Animation npcAni;
    public string idleName;
    public string handUpName;
    public AudioSource audio;

    /// <summary>
    /// One of the State_ constants; OnEnable resets it to State_Start.
    /// </summary>
    int curState;

    /// <summary>
    /// The track point recorded at the start marker; the camera stays on the line through it along
    /// the player's right axis.
    /// </summary>
    Vector3 startMidPos;
    // Update is called once per frame
    public void Update()
    {
        if (curState == State_Start)
        {
            // The offset becomes zero or negative on the first frame the player reaches or passes
            // the marker.
            if (GetTriggerPointOffset(start) <= 0)
            {
                // Adding forward times the non-positive offset pulls the player back onto the
                // marker's plane. For example, being 0.3 past gives an offset of -0.3 and a 0.3
                // step back.
                PlayerControl.Instance.trans.position += PlayerControl.Instance.trans.forward * GetTriggerPointOffset(start);

                GroundManager.instance.winCamera.gameObject.SetActive(true);
                // The camera can hide the NPC later through this callback.
                GroundManager.instance.winCamera.hideNpcEvt = HideNpc;

                startMidPos = InitPosition();

                GroundManager.instance.winCamera.transform.position = PlayerControl.Instance.trans.position;
                GroundManager.instance.winCamera.transform.rotation = PlayerControl.Instance.trans.rotation;

                GroundManager.instance.winCamera.PauseAnimation();

                PlayerControl.Instance.speed = speed;
                PlayerControl.Instance.currentSpeed = speed;
                curState = State_Middle;

                LevelModelManager.Instance.Completed();

                PlayerControl.Instance.character.trackId = 0;
            }
        }
        else if (curState == State_Middle)
        {
            if (GetTriggerPointOffset(middle) <= 0)
            {
                PlayerControl.Instance.trans.position += PlayerControl.Instance.trans.forward * GetTriggerPointOffset(middle);
                GroundManager.instance.winCamera.PlayAnimation();
                curState = State_End;
            }
            // Only the sideways part of the player's movement from startMidPos moves the camera,
            // so it slides across and keeps its forward position. This also runs on the frame that
            // switches to State_End.
            float cameraMoveLength = Vector3.Dot(PlayerControl.Instance.trans.right, PlayerControl.Instance.trans.position - startMidPos);
            GroundManager.instance.winCamera.transform.position = startMidPos + PlayerControl.Instance.trans.right * cameraMoveLength;
        }
        else if (curState == State_End)
        {
            if (GetTriggerPointOffset(end) <= 0)
            {
                PlayerControl.Instance.trans.position += PlayerControl.Instance.trans.forward * GetTriggerPointOffset(end);

                PlayerControl.Instance.speed = 0;
                PlayerControl.Instance.currentSpeed = 0;
                npcAni.Play(handUpName);
                npcAni.PlayQueued(idleName);

                // The win animation, stand pose and music only happen when the level manager
                // reports completion.
                if (LevelModelManager.Instance.IsLevelComplete())
                {
                    GameEventDispatcher.dispatcherEvent(
                        PlayerControl.Instance,
                        new AnimatorEvent(AnimatorEventType.Role_Win_Idle, 1)
                    );
                    PlayerControl.Instance.characterModelCtrl.aniControl.Play("Stand");

                    if (MusicManager.instance && MusicManager.instance.IsMusicOn)
                    {
                        audio.Play();
                    }
                }

                curState = State_None;
            }
			float cameraMoveLength = Vector3.Dot(PlayerControl.Instance.trans.right, PlayerControl.Instance.trans.position - startMidPos);
            GroundManager.instance.winCamera.transform.position = startMidPos + PlayerControl.Instance.trans.right * cameraMoveLength;
        }
    }

    /// <summary>
    /// On a spline ground this returns the spline position. Otherwise it projects the player onto
    /// the line through the current track start along the ground move direction, which is the foot
    /// of the perpendicular when that direction has unit length.
    /// </summary>
    Vector3 InitPosition()
    {
        if (GroundManager.instance.curGround.IsSpline())
            return PlayerControl.Instance.splineRun.splinePosition;
        else
        {
            Vector3 direction = PlayerControl.Instance.running.groundMoveDirection;
            Vector3 point = PlayerControl.Instance.trans.position;

            Vector3 trackStart = PlayerControl.Instance.running.groundTrackInfo.start;
            return trackStart + direction * Vector3.Dot(point - trackStart, direction);
        }
    }

    /// <summary>
    /// The signed distance of the marker ahead of the player along the player's forward axis:
    /// positive before it, zero or negative once it is reached.
    /// </summary>
    float GetTriggerPointOffset(Transform tr)
    {
        return Vector3.Dot(PlayerControl.Instance.trans.forward, tr.position - PlayerControl.Instance.trans.position);
    }

    void HideNpc()
    {
        npcAni.gameObject.SetActive(false);
    }


    /// <summary>
    /// Each enable restarts the sequence from the start marker and shows the NPC idling again.
    /// </summary>
    void OnEnable()
    {
        curState = State_Start;
        npcAni.gameObject.SetActive(true);
        npcAni.Play(idleName);
    }
}
