/*
 * Converts level objects between their live in-scene form and plain data records, field by field,
 * in both directions. Most object kinds have a pair of static methods. The one whose name ends in
 * Data fills a record from the live object, and the matching one writes a record back onto an
 * object. Enum fields travel as ints and are cast back on the way in. Placement is read from and
 * written to the object's Transform, and trigger shapes come from its collider. Boss and pleb
 * obstacles are the exception and delegate to the components' own GetData and SetData.
 */
using UnityEngine;
using System;
using Boomlagoon.JSON;


/// <summary>
/// Holds no state: every method is static and works only on the arguments it receives, so calls can
/// be made in any order and for any number of objects.
/// </summary>
public class ObstacleGroupTransition
{
    #region 数据转换
    /// <summary>
    /// Fills a record from a live obstacle's settings. Plain values are assigned directly, enums
    /// are stored as their int value, and nested objects are rebuilt as the matching data types.
    /// When a nested source object is null, the matching record field is not touched, so a reused
    /// record keeps whatever it held before for that field.
    /// </summary>
    public static void TransObstacleComponentFiledInfoData(ObstacleComponentFieldInfoData data, ObstacleComponentFieldInfo info)
    {
        data.isSpawned = info.isSpawned;
        data.isHide = info.isHide;
        data.containerId = info.containerId;
        data.obstacleID = info.obstacleID;
        data.moveSpeed = info.moveSpeed;
        data.activeDistance = info.activeDistance;
        data.localPosition = info.localPosition;
        data.localRotation = info.localRotation;
        data.localScale = info.localScale;
        data.colliderRadius = info.colliderRadius;
        data.colliderCenter = info.colliderCenter;
        data.colliderSize = info.colliderSize;
        // The enum is stored as its underlying int. For example, a member with value 2 is written
        // as 2, and the reverse method casts 2 back to the same member.
        data.activeType = (int)(info.activeType);
        // A TriggerTargetData is allocated only when the obstacle has a trigger target. Its
        // transform and box values are then copied one by one.
        if (info.triggerTargetInfo != null)
        {
            data.triggerTargetInfo = new TriggerTargetData();
            data.triggerTargetInfo.localPosition = info.triggerTargetInfo.localPosition;
            data.triggerTargetInfo.localRotation = info.triggerTargetInfo.localRotation;
            data.triggerTargetInfo.localScale = info.triggerTargetInfo.localScale;
            data.triggerTargetInfo.center = info.triggerTargetInfo.center;
            data.triggerTargetInfo.size = info.triggerTargetInfo.size;
        }
        data.spaceType = (int)(info.spaceType);
        data.moveStart = info.moveStart;
        data.moveEnd = info.moveEnd;
        data.PointB = info.PointB;
        data.rotationSmooth = info.rotationSmooth;
        data.isLoop = info.isLoop;
        data.AutoClose = info.AutoClose;
        data.splineNodePos = info.splineNodePos;
        data.splineNodeRot = info.splineNodeRot;
        data.openType = info.openType;
        data.brokenLinePos = info.brokenLinePos;
        if (info.brokenLineAnimEvent != null)
        {
            // The record array has the same length as the source. With 3 events, 3 new
            // BrokenLineAnimEventData entries are built, and each receives the event type as an
            // int plus five value fields.
            data.brokenLineAnimEvent = new BrokenLineAnimEventData[info.brokenLineAnimEvent.Length];
            for (int i = 0; i < data.brokenLineAnimEvent.Length; ++i)
            {
                data.brokenLineAnimEvent[i] = new BrokenLineAnimEventData();
                data.brokenLineAnimEvent[i].type = (int)info.brokenLineAnimEvent[i].type;
                data.brokenLineAnimEvent[i].animName = info.brokenLineAnimEvent[i].animName;
                data.brokenLineAnimEvent[i].animSpeed = info.brokenLineAnimEvent[i].animSpeed;
                data.brokenLineAnimEvent[i].loop = info.brokenLineAnimEvent[i].loop;
                data.brokenLineAnimEvent[i].moveSpeed = info.brokenLineAnimEvent[i].moveSpeed;
                data.brokenLineAnimEvent[i].isExpend = info.brokenLineAnimEvent[i].isExpend;
            }
        }
        // Catch data is created only when the obstacle has catch info. Only its local transform
        // values are carried.
        if (info.catchObsInfo != null)
        {
            data.catchObsInfo = new CatchObstacleInfoData();
            data.catchObsInfo.localPosition = info.catchObsInfo.localPosition;
            data.catchObsInfo.localRotation = info.catchObsInfo.localRotation;
            data.catchObsInfo.localScale = info.catchObsInfo.localScale;
        }
        data.spawnType = info.spawnType;
        data.spawnID = info.spawnID;
        data.catchAnimID = info.catchAnimID;

        data.startSpeed = info.startSpeed;
        data.bounceTarget = info.bounceTarget;
        data.bounceStart = info.bounceStart;
        data.openMechanism1 = info.openMechanism1;
        data.openMechanism2 = info.openMechanism2;
        data.openMechanism3 = info.openMechanism3;
        data.openMechanism4 = info.openMechanism4;
        data.mechanismCount = info.mechanismCount;
        data.upSpeed = info.upSpeed;
        data.flySpeed = info.flySpeed;
        data.gravity = info.gravity;
        data.accTime = info.accTime;
        data.up = info.up;
        data.down = info.down;
        data.left = info.left;
        data.right = info.right;

        data.aiType = (int)(info.aiType);
        data.random = info.random;
        data.randomRate = info.randomRate;
        data.totemsAniID = info.totemsAniID;
        data.activeAnimDis = info.activeAnimDis;
        data.isFowardPlay = info.isFowardPlay;
        data.isActiveTargetEffect = info.isActiveTargetEffect;
        data.animType = (int)(info.animType);
        // Unlike the nested objects above, moreDataList is read without a null check, so the
        // source array must exist; an empty source yields an empty record array. Each slot is a
        // new ObstacleMoreData filled through its own SetData, so the record's array holds new
        // entry objects rather than the source's entries.
        data.moreDataList = new ObstacleMoreData[info.moreDataList.Length];
        for (int i = 0; i < info.moreDataList.Length; ++i)
        {

            data.moreDataList[i] = new ObstacleMoreData();
            data.moreDataList[i].SetData(info.moreDataList[i]);
        }
        // SetData is called on the record's existing obstacleCurved and obstacleDebuff objects,
        // not on new ones. The record must therefore already have both allocated before this
        // method runs.
        data.obstacleCurved.SetData(info.obstacleCurved);
        data.obstacleDebuff.SetData(info.obstacleDebuff);


        // The idle and activation clips are converted separately. Each clip's wrapMode enum is
        // stored as an int, and a clip missing on the obstacle leaves the record's field as it
        // was.
        if (info.animClip != null)
        {
            data.animClip = new ObstacleAnimClipData();
            data.animClip.name = info.animClip.name;
            data.animClip.speed = info.animClip.speed;
            data.animClip.wrapMode = (int)(info.animClip.wrapMode);
        }
        if (info.activeAnimClip != null)
        {
            data.activeAnimClip = new ObstacleAnimClipData();
            data.activeAnimClip.name = info.activeAnimClip.name;
            data.activeAnimClip.speed = info.activeAnimClip.speed;
            data.activeAnimClip.wrapMode = (int)(info.activeAnimClip.wrapMode);
        }
        // multiAnimDef and multiAnimTriggerData follow the same in-place SetData rule as
        // obstacleCurved. multiAnimList has the same rule as moreDataList: the source array must
        // exist, and each entry is rebuilt.
        data.multiAnimDef.SetData(info.multiAnimDef);
        data.multiAnimTriggerData.SetData(info.multiAnimTriggerData);
        data.multiAnimList = new ObstacleMultiAnimData[info.multiAnimList.Length];
        for (int i = 0; i < info.multiAnimList.Length; ++i)
        {
            data.multiAnimList[i] = new ObstacleMultiAnimData();
            data.multiAnimList[i].SetData(info.multiAnimList[i]);
        }
        data.idleAnimNames = info.idleAnimNames;
        data.minRandomTime = info.minRandomTime;
        data.maxRandomTime = info.maxRandomTime;

        data.particleType = (int)(info.particleType);
        data.activeParticleDis = info.activeParticleDis;
        data.isRender = info.isRender;
        data.openDistanceMode = info.openDistanceMode;

        // The obstacle's field is named resurrentType and the record's is resurrectionType; the
        // same enum value moves between them as an int.
        data.resurrectionType = (int)info.resurrentType;
        data.resurrectPos = info.resurrectPos;

        // Keyframe animation settings are copied only when present. keyframeAnimType is the one
        // enum and becomes an int; the remaining nine values are assigned as they are.
        if (info.keyframeAttribute != null)
        {
            data.keyframeAttribute = new KeyframeAnimAttributeData();
            data.keyframeAttribute.keyframeAnimType = (int)info.keyframeAttribute.keyframeAnimType;
            data.keyframeAttribute.keyframe = info.keyframeAttribute.keyframe;
            data.keyframeAttribute.totalFrame = info.keyframeAttribute.totalFrame;
            data.keyframeAttribute.time = info.keyframeAttribute.time;
            data.keyframeAttribute.runAnimName = info.keyframeAttribute.runAnimName;
            data.keyframeAttribute.keyframeAnimName = info.keyframeAttribute.keyframeAnimName;
            data.keyframeAttribute.playerSpeed = info.keyframeAttribute.playerSpeed;
            data.keyframeAttribute.wayPointIndex = info.keyframeAttribute.wayPointIndex;
            data.keyframeAttribute.deltaDistance = info.keyframeAttribute.deltaDistance;
            data.keyframeAttribute.position = info.keyframeAttribute.position;
        }
        data.cameraParamType = (int)info.cameraParamType;
        // The camera recorder data is assigned directly, with no per-field conversion, because
        // both sides use the same type for this field.
        data.cameraParameterRecorderData = info.cameraParameterRecorderData;
        data.skillProtected = info.skillProtected;
    }

    /// <summary>
    /// Writes a record back onto a live obstacle, mirroring the method above, but it handles
    /// missing nested data differently. A null event list becomes an empty array. catchObsInfo,
    /// animClip, activeAnimClip and keyframeAttribute are always replaced by new default objects,
    /// which are filled only when the record has them. triggerTargetInfo is left untouched when the
    /// record lacks it.
    /// </summary>
    public static void TransObstacleComponentFiledInfo(ObstacleComponentFieldInfo info, ObstacleComponentFieldInfoData data)
    {
        info.isSpawned = data.isSpawned;
        info.isHide = data.isHide;
        info.containerId = data.containerId;
        info.obstacleID = data.obstacleID;
        info.moveSpeed = data.moveSpeed;
        info.activeDistance = data.activeDistance;
        info.localPosition = data.localPosition;
        info.localRotation = data.localRotation;
        info.localScale = data.localScale;
        info.colliderRadius = data.colliderRadius;
        info.colliderCenter = data.colliderCenter;
        info.colliderSize = data.colliderSize;
        // Casting an int to an enum accepts any value, so a number that matches no member is kept
        // as it is rather than rejected.
        info.activeType = (ActiveType)(data.activeType);
        if (data.triggerTargetInfo != null)
        {
            info.triggerTargetInfo = new TriggerTargetInfo();
            info.triggerTargetInfo.localPosition = data.triggerTargetInfo.localPosition;
            info.triggerTargetInfo.localRotation = data.triggerTargetInfo.localRotation;
            info.triggerTargetInfo.localScale = data.triggerTargetInfo.localScale;
            info.triggerTargetInfo.center = data.triggerTargetInfo.center;
            info.triggerTargetInfo.size = data.triggerTargetInfo.size;
        }
        info.spaceType = (MoveSpaceType)(data.spaceType);
        info.moveStart = data.moveStart;
        info.moveEnd = data.moveEnd;
        info.PointB = data.PointB;
        info.rotationSmooth = data.rotationSmooth;
        info.isLoop = data.isLoop;
        info.AutoClose = data.AutoClose;
        info.splineNodePos = data.splineNodePos;
        info.splineNodeRot = data.splineNodeRot;
        info.openType = data.openType;
        info.brokenLinePos = data.brokenLinePos;
        // When the record has no events, the else branch installs a zero-length array. After a
        // restore, info.brokenLineAnimEvent is never null.
        if (data.brokenLineAnimEvent != null)
        {
            info.brokenLineAnimEvent = new BrokenLineAnimEvent[data.brokenLineAnimEvent.Length];
            for (int i = 0; i < info.brokenLineAnimEvent.Length; ++i)
            {
                info.brokenLineAnimEvent[i] = new BrokenLineAnimEvent();
                info.brokenLineAnimEvent[i].type = (BrokenLineType)(data.brokenLineAnimEvent[i].type);
                info.brokenLineAnimEvent[i].animName = data.brokenLineAnimEvent[i].animName;
                info.brokenLineAnimEvent[i].animSpeed = data.brokenLineAnimEvent[i].animSpeed;
                info.brokenLineAnimEvent[i].loop = data.brokenLineAnimEvent[i].loop;
                info.brokenLineAnimEvent[i].moveSpeed = data.brokenLineAnimEvent[i].moveSpeed;
                info.brokenLineAnimEvent[i].isExpend = data.brokenLineAnimEvent[i].isExpend;
            }
        }
        else info.brokenLineAnimEvent = new BrokenLineAnimEvent[0];
        // The new CatchObstacleInfo is created before the null check. A record without catch data
        // therefore resets the obstacle's catch transform to that type's defaults instead of
        // keeping the old values.
        info.catchObsInfo = new CatchObstacleInfo();
        if (data.catchObsInfo != null)
        {
            info.catchObsInfo.localPosition = data.catchObsInfo.localPosition;
            info.catchObsInfo.localRotation = data.catchObsInfo.localRotation;
            info.catchObsInfo.localScale = data.catchObsInfo.localScale;
        }
        info.spawnType = data.spawnType;
        info.spawnID = data.spawnID;
        info.catchAnimID = data.catchAnimID;
        info.startSpeed = data.startSpeed;
        info.bounceTarget = data.bounceTarget;
        info.bounceStart = data.bounceStart;
        info.openMechanism1 = data.openMechanism1;
        info.openMechanism2 = data.openMechanism2;
        info.openMechanism3 = data.openMechanism3;
        info.openMechanism4 = data.openMechanism4;
        info.mechanismCount = data.mechanismCount;
        info.upSpeed = data.upSpeed;
        info.flySpeed = data.flySpeed;
        info.gravity = data.gravity;
        info.accTime = data.accTime;
        info.up = data.up;
        info.down = data.down;
        info.left = data.left;
        info.right = data.right;

        info.aiType = (AIType)(data.aiType);
        info.random = data.random;
        info.randomRate = data.randomRate;
        info.totemsAniID = data.totemsAniID;
        info.activeAnimDis = data.activeAnimDis;
        info.isFowardPlay = data.isFowardPlay;
        info.isActiveTargetEffect = data.isActiveTargetEffect;
        info.animType = (ObstacleAnimType)(data.animType);
        // The record's moreDataList must exist, since its Length is read unguarded. Each entry is
        // a fresh ObstacleMoreData filled by SetData from the record's entry at the same index.
        info.moreDataList = new ObstacleMoreData[data.moreDataList.Length];
        for (int i = 0; i < data.moreDataList.Length; ++i)
        {

            info.moreDataList[i] = new ObstacleMoreData();
            info.moreDataList[i].SetData(data.moreDataList[i]);
        }

        // As on the export side, SetData writes into the obstacle's already allocated
        // obstacleCurved and obstacleDebuff objects, so those must not be null on the obstacle.
        info.obstacleCurved.SetData(data.obstacleCurved);
        info.obstacleDebuff.SetData(data.obstacleDebuff);


        // Both clips are replaced on every call. A record without a clip leaves the obstacle with
        // a default ObstacleAnimClip whose name, speed and wrapMode are the type's initial values.
        info.animClip = new ObstacleAnimClip();
        if (data.animClip != null)
        {
            info.animClip.name = data.animClip.name;
            info.animClip.speed = data.animClip.speed;
            info.animClip.wrapMode = (WrapMode)(data.animClip.wrapMode);
        }

        info.activeAnimClip = new ObstacleAnimClip();
        if (data.activeAnimClip != null)
        {
            info.activeAnimClip.name = data.activeAnimClip.name;
            info.activeAnimClip.speed = data.activeAnimClip.speed;
            info.activeAnimClip.wrapMode = (WrapMode)(data.activeAnimClip.wrapMode);
        }

        // Same pattern as above: the two multi-anim objects are filled in place, and multiAnimList
        // is rebuilt with one new entry per record entry.
        info.multiAnimDef.SetData(data.multiAnimDef);
        info.multiAnimTriggerData.SetData(data.multiAnimTriggerData);
        info.multiAnimList = new ObstacleMultiAnimData[data.multiAnimList.Length];
        for (int i = 0; i < data.multiAnimList.Length; ++i)
        {
            info.multiAnimList[i] = new ObstacleMultiAnimData();
            info.multiAnimList[i].SetData(data.multiAnimList[i]);
        }
        info.idleAnimNames = data.idleAnimNames;
        info.minRandomTime = data.minRandomTime;
        info.maxRandomTime = data.maxRandomTime;

        info.particleType = (ParticleType)(data.particleType);
        info.activeParticleDis = data.activeParticleDis;
        info.isRender = data.isRender;
        info.openDistanceMode = data.openDistanceMode;

        info.resurrentType = (ResurrectionType)data.resurrectionType;
        info.resurrectPos = data.resurrectPos;

        // A fresh KeyframeAnimAttribute always replaces the old one. The ten fields are filled
        // only when the record carries keyframe data, and the stored int is cast back to
        // KeyframeAnimType.
        info.keyframeAttribute = new KeyframeAnimAttribute();
        if (data.keyframeAttribute != null)
        {
            info.keyframeAttribute.keyframeAnimType = (KeyframeAnimType)(data.keyframeAttribute.keyframeAnimType);
            info.keyframeAttribute.keyframe = data.keyframeAttribute.keyframe;
            info.keyframeAttribute.totalFrame = data.keyframeAttribute.totalFrame;
            info.keyframeAttribute.time = data.keyframeAttribute.time;
            info.keyframeAttribute.runAnimName = data.keyframeAttribute.runAnimName;
            info.keyframeAttribute.keyframeAnimName = data.keyframeAttribute.keyframeAnimName;
            info.keyframeAttribute.playerSpeed = data.keyframeAttribute.playerSpeed;
            info.keyframeAttribute.wayPointIndex = data.keyframeAttribute.wayPointIndex;
            info.keyframeAttribute.deltaDistance = data.keyframeAttribute.deltaDistance;
            info.keyframeAttribute.position = data.keyframeAttribute.position;
        }
        info.cameraParamType = (CameraParamType)data.cameraParamType;
        info.cameraParameterRecorderData = data.cameraParameterRecorderData;
        info.skillProtected = data.skillProtected;
    }

    /// <summary>
    /// Copies an obstacle container's placement, trigger box, activation and movement settings into
    /// a record. The container type and activation type are stored as ints. There are no nested
    /// objects, so every field is a single assignment.
    /// </summary>
    public static void TransObstacleContainerFieldInfoData(ObstacleContainerFieldInfoData data, ObstacleContainerFieldInfo info)
    {

        data.containerId = info.containerId;
        data.type = (int)(info.type);
        data.localPosition = info.localPosition;
        data.localRotation = info.localRotation;
        data.localScale = info.localScale;
        data.openDistanceMode = info.openDistanceMode;
        data.center = info.center;
        data.size = info.size;
        data.activeType = (int)(info.activeType);
        data.activeDistance = info.activeDistance;
        data.moveSpeed = info.moveSpeed;
        data.moveStart = info.moveStart;
        data.moveEnd = info.moveEnd;
        data.PointB = info.PointB;
        data.rotationSmooth = info.rotationSmooth;
        data.isLoop = info.isLoop;
        data.AutoClose = info.AutoClose;
        data.splineNodePos = info.splineNodePos;
        data.splineNodeRot = info.splineNodeRot;
    }

    /// <summary>
    /// Restores a container from its record. The two ints are cast back to ObstacleContainerType
    /// and ActiveType, and all other fields are assigned straight across.
    /// </summary>
    public static void TransObstacleContainerFieldInfo(ObstacleContainerFieldInfo info, ObstacleContainerFieldInfoData data)
    {
        info.containerId = data.containerId;
        info.type = (ObstacleContainerType)(data.type);
        info.localPosition = data.localPosition;
        info.localRotation = data.localRotation;
        info.localScale = data.localScale;
        info.openDistanceMode = data.openDistanceMode;
        info.center = data.center;
        info.size = data.size;
        info.activeType = (ActiveType)(data.activeType);
        info.activeDistance = data.activeDistance;
        info.moveSpeed = data.moveSpeed;
        info.moveStart = data.moveStart;
        info.moveEnd = data.moveEnd;
        info.PointB = data.PointB;
        info.rotationSmooth = data.rotationSmooth;
        info.isLoop = data.isLoop;
        info.AutoClose = data.AutoClose;
        info.splineNodePos = data.splineNodePos;
        info.splineNodeRot = data.splineNodeRot;
    }

    /// <summary>
    /// Prop spawn points have no enums or nested objects, so export and import are exact mirrors of
    /// eight assignments each.
    /// </summary>
    public static void TransPropSpawnInfoData(PropSpawnInfoData data, PropSpawnInfo info)
    {
        data.localPosition = info.localPosition;
        data.localRotation = info.localRotation;
        data.localScale = info.localScale;
        data.spawnID = info.spawnID;
        data.duration = info.duration;
        data.colliderRadius = info.colliderRadius;
        data.showRate = info.showRate;
        data.isShow = info.isShow;
    }

    public static void TransPropSpawnInfo(PropSpawnInfo info, PropSpawnInfoData data)
    {
        info.localPosition = data.localPosition;
        info.localRotation = data.localRotation;
        info.localScale = data.localScale;
        info.spawnID = data.spawnID;
        info.duration = data.duration;
        info.colliderRadius = data.colliderRadius;
        info.showRate = data.showRate;
        info.isShow = data.isShow;
    }

    /// <summary>
    /// The buff type is the only enum and is stored as an int; all other buff prop fields copy
    /// straight across.
    /// </summary>
    public static void TransBuffPropInfoData(BuffPropInfoData data, BuffPropInfo info)
    {
        data.type = (int)(info.type);
        data.localPosition = info.localPosition;
        data.localRotation = info.localRotation;
        data.localScale = info.localScale;
        data.spawnID = info.spawnID;
        data.buffKeepDuration = info.buffKeepDuration;
        data.showRate = info.showRate;
        data.colliderSize = info.colliderSize;
        data.isShow = info.isShow;
    }

    /// <summary>
    /// Restores a buff prop; the stored int is cast back to BuffPropType.
    /// </summary>
    public static void TransBuffPropInfo(BuffPropInfo info, BuffPropInfoData data)
    {
        info.type = (BuffPropType)(data.type);
        info.localPosition = data.localPosition;
        info.localRotation = data.localRotation;
        info.localScale = data.localScale;
        info.spawnID = data.spawnID;
        info.buffKeepDuration = data.buffKeepDuration;
        info.showRate = data.showRate;
        info.colliderSize = data.colliderSize;
        info.isShow = data.isShow;
    }

    /// <summary>
    /// Placement comes from the group's Transform rather than from fields of its own.
    /// spawnGroupType and spawnType are stored as ints, and the spline point positions are assigned
    /// as they are.
    /// </summary>
    public static void TransPickupGroupData(PickupSpawnGroupData data, PickupSpawnGroup info)
    {
        data.name = info.name;
        data.containerId = info.containerId;
        data.localPosition = info.transform.localPosition;
        data.localRotation = info.transform.localRotation;
        data.localScale = info.transform.localScale;
        data.spawnGroupType = (int)(info.spawnGroupType);
        data.position = info.position;
        data.spawnType = (int)(info.spawnType);
        data.spawnID = info.spawnID;
        data.fruitRate = info.fruitRate;
        data.isAllFruit = info.isAllFruit;
        data.minFruitIndex = info.minFruitIndex;
        data.maxFruitIndex = info.maxFruitIndex;
        data.isTriggerCreate = info.isTriggerCreate;
        data.splinePointsPos = info.splinePointsPos;
    }

    /// <summary>
    /// Restores a pickup group's fields and Transform from its record. The isPlaying flag decides
    /// whether the extra setup below also runs.
    /// </summary>
    public static void TransPickupGroup(PickupSpawnGroup info, PickupSpawnGroupData data, bool isPlaying)
    {
        info.name = data.name;
        info.containerId = data.containerId;
        info.transform.localPosition = data.localPosition;
        info.transform.localRotation = data.localRotation;
        info.transform.localScale = data.localScale;
        info.spawnGroupType = (SpawnGroupType)(data.spawnGroupType);
        info.position = data.position;
        info.spawnType = (SpawnType)(data.spawnType);
        info.spawnID = data.spawnID;
        info.fruitRate = data.fruitRate;
        info.isAllFruit = data.isAllFruit;
        info.minFruitIndex = data.minFruitIndex;
        info.maxFruitIndex = data.maxFruitIndex;
        info.isTriggerCreate = data.isTriggerCreate;
        info.splinePointsPos = data.splinePointsPos;

        // The extra setup happens only when isPlaying is false and the restored spline points are
        // non-null with a length above zero. With isPlaying true, or with no spline points, only
        // fields and Transform are restored.
        if (!isPlaying)
        {
            if (info.splinePointsPos != null && info.splinePointsPos.Length > 0)
            {
                // The component type is looked up at run time by the name SpawnCreater.
                // SendMessage then invokes CreateSpawnCreater on every MonoBehaviour of that
                // GameObject that defines it. Each qualifying call adds another instance of the
                // component.
                info.gameObject.AddComponent(System.Type.GetType("SpawnCreater")).SendMessage("CreateSpawnCreater");
            }
        }
    }

    /// <summary>
    /// Records a camera parameter recorder's name, Transform and camera settings. Only the recorder
    /// type is an enum, stored as an int; distances, angles, damping values, view settings and
    /// targets are copied directly.
    /// </summary>
    public static void TransCameraParamRecordData(CameraParameterRecorderData data, CameraParameterRecorder info)
    {
        data.name = info.name;
        data.localPosition = info.transform.localPosition;
        data.localRotation = info.transform.localRotation;
        data.localScale = info.transform.localScale;
        data.type = (int)(info.type);
        data.distance = info.distance;
        data.height = info.height;
        data.shiftAngle = info.shiftAngle;
        data.distanceDamping = info.distanceDamping;
        data.heightDamping = info.heightDamping;
        data.shiftDamping = info.shiftDamping;
        data.isFollowTarget = info.isFollowTarget;
        data.lerpDamping = info.lerpDamping;
        data.isAutoRotate = info.isAutoRotate;
        data.restorePreParam = info.restorePreParam;
        data.fileOfView = info.fileOfView;
        data.farClipPlane = info.farClipPlane;

        data.targetPos = info.targetPos;
        data.targetRot = info.targetRot;
        data.targetPosDamping = info.targetPosDamping;
        data.targetRotDamping = info.targetRotDamping;
        data.fieldOfViewDamping = info.fieldOfViewDamping;
        data.farDamping = info.farDamping;
        data.restoreDemping = info.restoreDemping;
    }

    /// <summary>
    /// Restores a camera parameter recorder. The int is cast to the nested
    /// CameraParameterRecorder.CameraRecorderType enum.
    /// </summary>
    public static void TransCameraParamRecord(CameraParameterRecorder info, CameraParameterRecorderData data)
    {
        info.name = data.name;
        info.transform.localPosition = data.localPosition;
        info.transform.localRotation = data.localRotation;
        info.transform.localScale = data.localScale;
        info.type =(CameraParameterRecorder.CameraRecorderType)(data.type);
        info.distance = data.distance;
        info.height = data.height;
        info.shiftAngle = data.shiftAngle;
        info.distanceDamping = data.distanceDamping;
        info.heightDamping = data.heightDamping;
        info.shiftDamping = data.shiftDamping;
        info.isFollowTarget = data.isFollowTarget;
        info.lerpDamping = data.lerpDamping;
        info.isAutoRotate = data.isAutoRotate;
        info.restorePreParam = data.restorePreParam;
        info.fileOfView = data.fileOfView;
        info.farClipPlane = data.farClipPlane;

        info.targetPos = data.targetPos;
        info.targetRot = data.targetRot;
        info.targetPosDamping = data.targetPosDamping;
        info.targetRotDamping = data.targetRotDamping;
        info.fieldOfViewDamping = data.fieldOfViewDamping;
        info.farDamping = data.farDamping;
        info.restoreDemping = data.restoreDemping;
    }

    /// <summary>
    /// Exports an enemy, including the local pose of its first child. The enemy's Transform must
    /// therefore have at least one child, since GetChild(0) throws when there is none. Local scale
    /// is not recorded for either the enemy or its child.
    /// </summary>
    public static void TransEnemyControlData(EnemyControlData data, EnemyControl info)
    {
        data.localPosition = info.transform.localPosition;
        data.localRotation = info.transform.localRotation;
        data.childLocalPos = info.transform.GetChild(0).localPosition;
        data.childLocalRot = info.transform.GetChild(0).localRotation;
        data.containerID = info.containerId;
        data.enemyType = (int)(info.enemyType);
        data.enemyId = info.enemyId;
        data.curveIds = info.curveIds;
        data.level = info.level;
        data.HP = info.HP;
        data.distance = info.distance;
        data.enterSpeed = info.enterSpeed;
        data.runSpeed = info.runSpeed;
        data.trackType = (int)(info.trackType);
        data.height = info.height;

        data.trackLength = info.trackLength;
        data.shiftTarget = info.shiftTarget;
        // The entry and exit track points are flattened into the record. trackPointIn becomes
        // curIndex and deltaDistance, and trackPointOut becomes track2Index and
        // track2DeltaDistance.
        data.curIndex = info.trackPointIn.curIndex;
        data.deltaDistance = info.trackPointIn.deltaDistance;

        data.track2Length = info.track2Length;

        data.track2Index = info.trackPointOut.curIndex;
        data.track2DeltaDistance = info.trackPointOut.deltaDistance;

        data.shiftOffset = info.shiftOffset;
        data.distaceOffset = info.distaceOffset;
        data.dirType = (int)(info.dirType);
        data.bossAttackRandom = info.bossAttackRandom;
        data.bossAngryRandom = info.bossAngryRandom;

        data.npcPassType = (int)info.npcPassType;
        data.lookPlayer = info.lookPlayer;
        data.keepDuration = info.keepDuration;
        data.keepDistance = info.keepDistance;
        data.keepSpeed = info.keepSpeed;

        data.bossReward = info.bossReward;
    }

    /// <summary>
    /// Restores an enemy and the pose of its first child. Local scale of the enemy is neither read
    /// nor written, so the object keeps its current scale.
    /// </summary>
    public static void TransEnemyControl(EnemyControl info, EnemyControlData data)
    {
        info.transform.localPosition = data.localPosition;
        info.transform.localRotation = data.localRotation;

        // With no child present, a GameObject named Child is created and parented so that
        // GetChild(0) below has a target. Assigning transform.parent keeps the world pose, which
        // is why its scale is then forced to one and its local position and rotation are
        // overwritten from the record.
        if (info.transform.childCount == 0)
        {
            Transform child = new GameObject("Child").transform;
            child.transform.parent = info.transform;
            child.transform.localScale = Vector3.one;
        }
        info.transform.GetChild(0).localPosition = data.childLocalPos;
        info.transform.GetChild(0).localRotation = data.childLocalRot;
        info.containerId = data.containerID;
        info.enemyType = (EnemyControl.EnemyType)data.enemyType;
        info.enemyId = data.enemyId;
        info.curveIds = data.curveIds;
        info.level = data.level;
        info.HP = data.HP;
        info.distance = data.distance;
        info.enterSpeed = data.enterSpeed;
        info.runSpeed = data.runSpeed;
        info.trackType = (EnemyControl.TrackType)(data.trackType);
        info.height = data.height;

        info.trackLength = data.trackLength;
        info.shiftTarget = data.shiftTarget;
        info.track2Length = data.track2Length;
        // New TrackIndexAndOffset objects are built for both track points, rebuilding the nested
        // form that the export side flattened into four fields.
        info.trackPointIn = new TrackIndexAndOffset();
        info.trackPointIn.curIndex = data.curIndex;
        info.trackPointIn.deltaDistance = data.deltaDistance;
        info.trackPointOut = new TrackIndexAndOffset();
        info.trackPointOut.curIndex = data.track2Index;
        info.trackPointOut.deltaDistance = data.track2DeltaDistance;
        info.shiftOffset = data.shiftOffset;
        info.distaceOffset = data.distaceOffset;
        info.dirType = (EnemyControl.EnemyDirType)(data.dirType);
        info.bossAttackRandom = data.bossAttackRandom;
        info.bossAngryRandom = data.bossAngryRandom;

        // This enum is cast to the type declared on Enemy, not on EnemyControl like the other
        // enemy enums.
        info.npcPassType = (Enemy.NPCPassType)(data.npcPassType);
        info.lookPlayer = data.lookPlayer;
        info.keepDuration = data.keepDuration;
        info.keepDistance = data.keepDistance;
        info.keepSpeed = data.keepSpeed;

        info.bossReward = data.bossReward;
    }

    /// <summary>
    /// Boss conversion is delegated entirely: the result is whatever the component's GetData
    /// returns, so the field mapping lives on BossObstacle.
    /// </summary>
    public static BossData TransBossData(BossObstacle info)
    {
        return info.GetData();
    }

    /// <summary>
    /// Hands the record to the component's SetData, which decides how it is applied.
    /// </summary>
    public static void TransBossObstacle(BossObstacle info, BossData data)
    {
        info.SetData(data);
    }

    /// <summary>
    /// Pleb export works like the boss case: the record is produced by the component's own GetData.
    /// </summary>
    public static PlebData TransPlebData(PlebObstacle info)
    {
        return info.GetData();
    }

    /// <summary>
    /// The trigger box is read from the BoxCollider on the same GameObject, so one must be
    /// attached. Only its center and size are recorded.
    /// </summary>
    public static void TransSwitchRoadModeData(SwitchRoadModeData data, SwitchRoadMode info)
    {
        data.localPosition = info.transform.localPosition;
        data.localRotation = info.transform.localRotation;
        data.localScale = info.transform.localScale;
        BoxCollider trigger = info.GetComponent<BoxCollider>();
        data.center = trigger.center;
        data.size = trigger.size;
        data.roadType = (int)(info.roadType);
    }

    /// <summary>
    /// Pleb import delegates to the component's SetData, as for bosses.
    /// </summary>
    public static void TransPlebObstacle(PlebObstacle info, PlebData data)
    {
        info.SetData(data);
    }

    public static void TransSwitchRoadMode(SwitchRoadMode info, SwitchRoadModeData data)
    {
        info.transform.localPosition = data.localPosition;
        info.transform.localRotation = data.localRotation;
        info.transform.localScale = data.localScale;
        // A new BoxCollider is added on every call rather than reusing an existing one. isTrigger
        // is set to true here because the record does not store that flag.
        BoxCollider trigger = info.gameObject.AddComponent<BoxCollider>();
        trigger.isTrigger = true;
        trigger.center = data.center;
        trigger.size = data.size;
        // The stored int is cast back to the nested SwitchRoadMode.RoadType enum.
        info.roadType = (SwitchRoadMode.RoadType)(data.roadType);
    }

    public static void TransStoryControlData(StoryControlData data, StoryControl info)
    {
        data.localPosition = info.transform.localPosition;
        data.localRotation = info.transform.localRotation;
        data.localScale = info.transform.localScale;
        // Like the road switch, the story trigger keeps its shape in a BoxCollider, which must be
        // present for center and size to be read.
        BoxCollider trigger = info.GetComponent<BoxCollider>();
        data.center = trigger.center;
        data.size = trigger.size;
        data.storyID = info.storyID;
    }

    public static void TransStoryControl(StoryControl info, StoryControlData data)
    {
        info.transform.localPosition = data.localPosition;
        info.transform.localRotation = data.localRotation;
        info.transform.localScale = data.localScale;
        // Each call adds another BoxCollider, set as a trigger with the recorded center and size.
        BoxCollider trigger = info.gameObject.AddComponent<BoxCollider>();
        trigger.isTrigger = true;
        trigger.center = data.center;
        trigger.size = data.size;
        info.storyID = data.storyID;
    }

    public static void TransTutorialShowData(TutorialShowData data, TutorialShow info)
    {
        data.localPosition = info.transform.localPosition;
        data.localRotation = info.transform.localRotation;
        data.localScale = info.transform.localScale;
        // Tutorial triggers use a SphereCollider instead of a box, so radius and center are
        // recorded; the gesture enum is stored as an int in the type field.
        SphereCollider trigger = info.GetComponent<SphereCollider>();
        data.radius = trigger.radius;
        data.center = trigger.center;
        data.type = (int)(info.gesture);
    }

    public static void TransTutorialShow(TutorialShow info, TutorialShowData data)
    {
        info.transform.localPosition = data.localPosition;
        info.transform.localRotation = data.localRotation;
        info.transform.localScale = data.localScale;
        // A new SphereCollider is added as a trigger on every call, with the recorded radius and
        // center.
        SphereCollider trigger = info.gameObject.AddComponent<SphereCollider>();
        trigger.isTrigger = true;
        trigger.radius = data.radius;
        trigger.center = data.center;
        // The record's type field holds the gesture, cast back to Gesture.
        info.gesture = (Gesture)(data.type);
    }

    /// <summary>
    /// An enemy container has no collider or nested objects. The record holds its Transform
    /// placement plus the activation and keep settings.
    /// </summary>
    public static void TransEnemyContainerData(EnemyContainerData data, EnemyContainer info)
    {
        data.localPosition = info.transform.localPosition;
        data.localRotation = info.transform.localRotation;
        data.localScale = info.transform.localScale;

        data.containerID = info.containerID;
        data.activeDistance = info.activeDistance;
        data.keepDistance = info.keepDistance;
        data.keepDuration = info.keepDuration;
        data.keepSpeed = info.keepSpeed;
    }

    /// <summary>
    /// Restores an enemy container's Transform and settings, mirroring the export field for field.
    /// </summary>
    public static void TransEnemyContainer(EnemyContainer info, EnemyContainerData data)
    {
        info.transform.localPosition = data.localPosition;
        info.transform.localRotation = data.localRotation;
        info.transform.localScale = data.localScale;

        info.containerID = data.containerID;
        info.activeDistance = data.activeDistance;
        info.keepDistance = data.keepDistance;
        info.keepDuration = data.keepDuration;
        info.keepSpeed = data.keepSpeed;
    }
    #endregion

}
