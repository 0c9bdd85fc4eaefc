/*
 * Holds an obstacle's settings as plain public fields on its game object, with no behaviour of its
 * own. ObstacleComponent derives from it. ObstacleGroup fills it from a saved record through
 * ObstacleGroupTransition and then applies the local place, rotation, scale and collider box to
 * the child object. Its enum-typed fields are held as ints in the record.
 */
using System;
using UnityEngine;

/// <summary>
/// An obstacle of an obstacle plan as the plan's records describe it: where it stands, when it is set going, how it
/// moves, catches, bounces and animates, and where the player comes back after it ends the run. Its record is
/// ObstacleComponentFieldInfoData (ObstacleGroupTransition).
/// </summary>
public class ObstacleComponentFieldInfo : MonoBehaviour
{
    public bool isSpawned;
    public bool isHide;
    public int containerId;
    public int obstacleID;
    public float moveSpeed;
    public float activeDistance;
    /// <summary>
    /// ObstacleGroup copies these three onto the child's transform right after the record is read,
    /// so they are relative to the plan's object.
    /// </summary>
    public Vector3 localPosition;
    /// <summary>
    /// These defaults mean a component made without a record stands unturned at its natural size
    /// rather than shrunk to nothing.
    /// </summary>
    public Quaternion localRotation = Quaternion.identity;
    public Vector3 localScale = Vector3.one;
    public float colliderRadius;
    /// <summary>
    /// ObstacleGroup sizes the obstacle's BoxCollider from colliderCenter and colliderSize and
    /// makes it a trigger. Touches therefore reach ObstacleComponent.OnTriggerEnter instead of
    /// stopping the player physically.
    /// </summary>
    public Vector3 colliderCenter;
    public Vector3 colliderSize;
    public ActiveType activeType;
    public TriggerTargetInfo triggerTargetInfo;
    public MoveSpaceType spaceType;
    public Vector3 moveStart;
    public Vector3 moveEnd;
    public Vector3 PointB;
    public float rotationSmooth;
    public bool isLoop;
    public bool AutoClose;
    public Vector3[] splineNodePos;
    public Quaternion[] splineNodeRot;
    public int openType;
    public Vector3[] brokenLinePos;
    public BrokenLineAnimEvent[] brokenLineAnimEvent;
    public CatchObstacleInfo catchObsInfo;
    public int spawnType;
    public int spawnID;
    public int catchAnimID;
    public float startSpeed;
    public Vector3 bounceTarget;
    public Vector3 bounceStart;
    public bool openMechanism1;
    public bool openMechanism2;
    public bool openMechanism3;
    public bool openMechanism4;
    public int mechanismCount;
    public float upSpeed;
    public float flySpeed;
    public float gravity;
    public float accTime;
    public bool up;
    public bool down;
    public bool left;
    public bool right;
    public AIType aiType;
    public bool random;
    public float randomRate;
    public int totemsAniID;
    public float activeAnimDis;
    public bool isFowardPlay;
    public bool isActiveTargetEffect;
    public ObstacleAnimType animType;
    /// <summary>
    /// These nested settings start as empty arrays or fresh objects, so they already exist when a
    /// plan's record is copied into them.
    /// </summary>
    public ObstacleMoreData[] moreDataList = new ObstacleMoreData[0];
    public ObstacleCurved obstacleCurved = new ObstacleCurved();
    public ObstacleDebuff obstacleDebuff = new ObstacleDebuff();
    public ObstacleAnimClip animClip;
    public ObstacleAnimClip activeAnimClip;
    public ObstacleMultiAnimDef multiAnimDef = new ObstacleMultiAnimDef();
    public ObstacleMultiAnimTriggerData multiAnimTriggerData = new ObstacleMultiAnimTriggerData();
    public ObstacleMultiAnimData[] multiAnimList = new ObstacleMultiAnimData[0];
    public string[] idleAnimNames;
    public float minRandomTime;
    public float maxRandomTime;
    public ParticleType particleType;
    public float activeParticleDis;
    public bool isRender;
    public bool openDistanceMode;
    public ResurrectionType resurrentType;
    public Vector3 resurrectPos;
    public KeyframeAnimAttribute keyframeAttribute;
    public CameraParamType cameraParamType;
    public CameraParameterRecorderData cameraParameterRecorderData;
    public bool skillProtected;
}
