/*
 * Drives a flying boss through a fall, then a looping attack script, then a separate angry script,
 * moving it along the track with the player and letting it take damage only during rest entries.
 * Each running LateUpdate calls UpdateSpeed to move it and UpdateBossState to advance its state.
 * UpdateBossState hands the current entry to UpdateAttackLogic, which spawns thrown or called
 * minions and keeps them in enemyList until none is ahead of the player. OnHurt applies damage and
 * switches to the angry script once remaining HP falls below a percentage. On death, LateUpdate
 * waits for the death and camera clips to finish, then drops rewards and hands the boss back
 * through PutbackSpawnObject. Call Init and SetEnemyControlPos after enabling and before the first
 * running frame: OnEnable resets the timers, and the movement code reads trackInfo.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class CarrotBoss : EnemyBase
{
    /// <summary>
    /// Each clip name is passed to all three Animation components by PlayAnimation, so the
    /// umbrella, boss and clothes play clips of the same name together.
    /// </summary>
    private const string Animation_Name_Fly = "Fly";
    private const string Animation_Name_Angry = "Angry";
    private const string Animation_Name_Hurt1 = "Hurt1";
    private const string Animation_Name_Hurt2 = "Hurt2";
    private const string Animation_Name_Call = "Call";
    private const string Animation_Name_ThrowRight = "Throw_RightHand";
    private const string Animation_Name_ThrowLeft = "Throw_LeftHand";
    private const string Animation_Name_Dead = "Dead";

    /// <summary>
    /// A rest entry has three phases: move back and down, hold for the entry's interval, then move
    /// forward and up to the path again.
    /// </summary>
    private const int Rest_State_Start = 1;
    private const int Rest_State_Still = 2;
    private const int Rest_State_End = 3;

    /// <summary>
    /// Fall runs once per spawn. Attack then loops attackData until HP triggers Angry, which loops
    /// angryData until death.
    /// </summary>
    private const int State_Fall = 1;
    private const int State_Attack = 2;
    private const int State_Angry = 3;

    /// <summary>
    /// Every spawned minion gets this callback, which removes it from enemyList and from the bullet
    /// target list.
    /// </summary>
    public delegate void EnemyCallBack(Enemy enemy);

    [Header("动画")] public Animation umbrellaAni;
    public Animation bossAni;
    public Animation clothesAni;

    [Header("小怪生成")] public Transform leftHand;
    public Transform rightHand;

    [Header("摄像机")]
    public GameObject camera;

    [Header("特效")]
    public GameObject deadEffect;

    public GameObject recycleEffect;
    public GameObject sightEffect;
    public GameObject invincibleEffect;

    /// <summary>
    /// Marks the point in the Angry clip at which the invincible effect turns on; it is checked at
    /// the end of UpdateBossState.
    /// </summary>
    [Header("无敌帧关键帧")]
    [HideInInspector]
    public AnimationKeyFrame invincibleKeyframe;

    private BossAttackData[] attackData;
    private BossAttackData[] angryData;

    /// <summary>
    /// Seconds into the fall, or seconds waited before the current attack entry starts; it is reset
    /// whenever an entry ends.
    /// </summary>
    private float curTime;
    private int HP;
    private Transform tr;
    /// <summary>
    /// Index into whichever of attackData or angryData the current state runs. UpdateAttackLogic
    /// wraps it to 0 once it passes the end.
    /// </summary>
    private int attackIndex;
    /// <summary>
    /// Timer for one step: time into the current throw or call, or the progress of a rest move.
    /// During a rest it counts up while moving back, stays at restMoveTime while holding, and
    /// counts down while returning.
    /// </summary>
    private float curSubTime;
    private float curRestTime;
    private int attackSubIndex;
    private int curState;

    /// <summary>
    /// Init lifts the boss by startHeight, and the fall lowers it by startHeight - endHeight, so it
    /// ends endHeight above where it was placed. For example, 20 and 5 lift it 20 and drop it 15.
    /// </summary>
    public float startHeight;
    public float endHeight;
    public float fallTime;

    [Header("Boss特殊关卡飞行轨迹")]
    public BossTimeLineData[] timeLine;

    [Header("Boss休息位移")]
    public float restMoveDistance;

    public float restMoveHeight;
    public float restMoveTime;

    /// <summary>
    /// Time spent in the current timeLine segment.
    /// </summary>
    private float bossTime;
    private int timeLineIndex;

    [Header("抛物线关键帧")]
    public AnimationKeyFrame leftKeyFrame;

    public AnimationKeyFrame rightKeyFrame;
    /// <summary>
    /// The boss's own position on the track. Spawned minions get clones of it.
    /// </summary>
    private EnemyTrackInfo trackInfo;
    private int trackId;
    private int curHP;
    private int restState;
    /// <summary>
    /// Minions from this boss that are still alive. Throw and call entries do not finish until none
    /// of them is ahead of the player.
    /// </summary>
    private List<Enemy> enemyList = new List<Enemy>();

    private float leftTime;
    private float rightTime;

    private bool isLeftHand;

    [Header("Boss血量")]
    [Range(0, 100)]
    public int angryProbability;

    [Header("是否开启攻击血量随机")]
    public bool openAttackRandom;

    /// <summary>
    /// True while the angry transition eases the boss from its rest position back to the path.
    /// </summary>
    private bool startAngry;
    private BezierData[] curveData;
    private BezierData curCurveData;
    private BezierUtil curCurve;
    /// <summary>
    /// Position on the path without the rest curve. UpdateSpeed and the rest phases move it, and
    /// the curve offset is added on top of it.
    /// </summary>
    private Vector3 initPos;
    private float curCurveTime;
    /// <summary>
    /// Offset from initPos to the actual position, recorded when the boss turns angry. It fades to
    /// zero during the transition.
    /// </summary>
    private Vector3 curveOffset;
    private float curveSubTime;

    private Animation cameraAni;

    /// <summary>
    /// Selects the BossDataManager enemyHP tier for new minions. It advances after each full pass
    /// of the attack list and stops at the last tier.
    /// </summary>
    private int enemyHpIndex;
    private BossRewardData[] bossReward;
    /// <summary>
    /// False means the invincible effect is waiting to be shown once the Angry clip reaches
    /// invincibleKeyframe. True means nothing is waiting.
    /// </summary>
    private bool isInvincibleFrame;
    /// <summary>
    /// While true, LateUpdate moves the screen pointer onto sightEffect every frame.
    /// </summary>
    private bool isShowFinger;

    void Awake()
    {
        tr = transform;
        // Throw clip lengths are cached because GetKeyFrameTime takes the clip length when finding
        // the moment a minion is released.
        leftTime = bossAni[Animation_Name_ThrowLeft].length;
        rightTime = bossAni[Animation_Name_ThrowRight].length;
        // Rest curves are evaluated with a BezierUtil on this object; one is added if the prefab
        // has none.
        curCurve = GetComponent<BezierUtil>();
        if (curCurve == null)
            curCurve = gameObject.AddComponent<BezierUtil>();

        cameraAni = camera.GetComponent<Animation>();
    }

    void OnEnable()
    {
        curState = State_Fall;
        curTime = 0;
        curSubTime = 0;
        attackIndex = 0;
        bossTime = 0;
        timeLineIndex = 0;
        enemyHpIndex = 0;
        umbrellaAni.gameObject.SetActive(true);
        bossAni.gameObject.SetActive(true);
        clothesAni.gameObject.SetActive(true);
        PlayAnimation(Animation_Name_Fly, true);
        enemyList.Clear();
        restState = Rest_State_Start;
        startAngry = false;
        camera.SetActive(false);
        deadEffect.SetActive(false);
        recycleEffect.SetActive(false);
        sightEffect.SetActive(false);
        if (invincibleEffect)
            invincibleEffect.SetActive(false);
        // Starts as true, so no invincible effect waits to appear before the fall ends.
        isInvincibleFrame = true;
        isShowFinger = false;
    }

    public void Init(BezierData[] curveData, BossAttackData[] attackData, BossAttackData[] angryData, int trackId, int HP, BossRewardData[] bossReward)
    {
        this.curveData = curveData;
        this.attackData = attackData;
        this.angryData = angryData;
        this.trackId = trackId;
        this.bossReward = bossReward;
        // Adds to the position rather than setting it, so Init must run exactly once per spawn,
        // after the boss is placed.
        tr.position += Vector3.up * startHeight;
        this.HP = HP;
        curHP = HP;
        // Set after the lift so that later offsets are measured from the raised position.
        initPos = tr.position;
        BulletManager.instance.enemyList.Add(gameObject);

        if (GameRunUI.instance)
            GameRunUI.instance.m_bossUI.Show(HP);
    }


    public void SetEnemyControlPos(TrackIndexAndOffset trackPoint, Ground ground)
    {
        // Starts a new track cursor at the given point, using the first node list of the ground.
        trackInfo = new EnemyTrackInfo();
        trackInfo.trackPoint.curIndex = trackPoint.curIndex;
        trackInfo.trackPoint.deltaDistance = trackPoint.deltaDistance;
        trackInfo.curGround = ground;
        trackInfo.curGroundNodes = ground.trackNodes[0].nodes;
        RefreshGroundNode(trackInfo);
    }

    void LateUpdate()
    {
        if (Master.GameState == GameState.Running)
        {
            // After death, no movement or state update runs. Cleanup waits until both the Dead
            // clip and the camera clip have stopped.
            if (curHP <= 0)
            {
                if (bossAni.isPlaying == false && cameraAni.isPlaying == false)
                {
                    BossDataManager.Instance.IsBossAppear = false;
                    PlayerControl.Instance.RestRun();
                    CameraFollow.Instance.cam.gameObject.SetActive(true);
                    if (bossReward != null && bossReward.Length > 0)
                    {
                        GameObject go = AssetManager.instance.getBossTreasure();
                        // Places the reward chest at the boss's current track point, facing the
                        // same way the boss faces.
                        go.transform.position = trackInfo.start + trackInfo.moveDir * trackInfo.trackPoint.deltaDistance;
                        go.transform.forward = -GetDirectionLerp(trackInfo);
                        go.SetActive(true);
                        BossTreasure treasure = go.GetComponent<BossTreasure>();
                        treasure.SetBossReward(bossReward);
                    }

                    BulletManager.instance.RemoveEnemy(gameObject);
                    SpawnManager.Instance.PutbackSpawnObject(gameObject);
                }
            }
            else
            {
                UpdateSpeed();
                UpdateBossState();
                if (isShowFinger)
                {
                    if(GameRunUI.instance)
                        GameRunUI.instance.m_bossUI.ShowBossFinger(true, CameraFollow.Instance.cam.WorldToScreenPoint(sightEffect.transform.position));
                }
            }
        }
    }

    public void HideModel()
    {
        umbrellaAni.gameObject.SetActive(false);
        bossAni.gameObject.SetActive(false);
        clothesAni.gameObject.SetActive(false);
    }

    public void ShowTreasure()
    {
    }

    public void PlayRecycleEffect()
    {
        PlayEffect(recycleEffect);
    }

    private void UpdateSpeed()
    {
        Vector3 movePosition;
        if (timeLine == null || timeLine.Length == 0)
        {
            // Moves the boss by the player's own distance for this frame.
            movePosition = MoveForward(trackInfo, PlayerControl.Instance.running.GetDeltaDistance());
            tr.position += movePosition;
            // initPos moves with the boss, so the rest and curve offsets are carried along.
            initPos += movePosition;
        }
        else
        {
            // Limits the step to the end of the segment. For example, with a 3 s segment, bossTime
            // 2.99 and a 0.02 s frame, only 0.01 s uses this segment's speed.
            float deltaTime = bossTime + Time.deltaTime <= timeLine[timeLineIndex].time ? Time.deltaTime : timeLine[timeLineIndex].time - bossTime;
            // Adds the segment speed to the player's distance. For example, a player step of 0.5
            // plus speed -10 over 0.02 s gives 0.3 forward.
            float deltaDis = PlayerControl.Instance.running.GetDeltaDistance() + deltaTime * timeLine[timeLineIndex].speed;
            // MoveBack takes a positive distance, so a negative total is passed to it with its
            // sign flipped, and the result is negated.
            movePosition = deltaDis > 0 ? MoveForward(trackInfo, deltaDis) : -MoveBack(trackInfo, -deltaDis);
            tr.position += movePosition;
            initPos += movePosition;
            bossTime += Time.deltaTime;
            if (bossTime >= timeLine[timeLineIndex].time)
            {
                bossTime = timeLine[timeLineIndex].time;
                timeLineIndex++;
                bossTime = 0;
            }

            // Wraps to the first segment, so the timeline loops.
            if (timeLineIndex >= timeLine.Length)
                timeLineIndex = 0;
        }
    }

    private void UpdateBossState()
    {
        float deltaTime;
        if (curState == State_Fall)
        {
            if (curTime < fallTime)
            {
                // Limits the last step so the descent never overshoots. For example, with fallTime
                // 2 and curTime 1.98, a 0.05 s frame only counts 0.02 s.
                deltaTime = curTime + Time.deltaTime <= fallTime ? Time.deltaTime : fallTime - curTime;
                curTime += Time.deltaTime;
                // The descent is linear; over the whole fall it adds up to exactly startHeight -
                // endHeight.
                float deltaHeight = (startHeight - endHeight) * deltaTime / fallTime;
                tr.position -= Vector3.up * deltaHeight;
                initPos -= Vector3.up * deltaHeight;
                if (curTime >= fallTime)
                {
                    curTime = 0;
                    curState = State_Attack;
                    // With an invincible effect, the Angry clip plays and the effect is set to
                    // appear at its keyframe. Without one, the fall goes straight into attacks.
                    if (invincibleEffect)
                    {
                        PlayAnimation(Animation_Name_Angry, false, false);
                        isInvincibleFrame = false;
                    }
                }
            }
        }
        else if (curState == State_Attack)
        {
            // The attack script pauses while the Angry clip is playing.
            if (!bossAni.IsPlaying(Animation_Name_Angry))
            {
                UpdateAttackLogic(attackData);
            }
        }
        else if (curState == State_Angry)
        {
            if (startAngry)
            {
                // curSubTime still holds the rest progress recorded in OnHurt. Counting it down
                // moves the boss forward and up, as Rest_State_End does, while the curve offset
                // fades in step. For example, with curveSubTime 1 and curSubTime 0.25, a quarter
                // of the offset remains.
                if (curSubTime > 0)
                {
                    deltaTime = curSubTime - Time.deltaTime >= 0 ? Time.deltaTime : curSubTime;
                    curSubTime -= Time.deltaTime;
                    if (restMoveTime != 0)
                    {
                        initPos += MoveForward(trackInfo, restMoveDistance * deltaTime / restMoveTime);
                        initPos += Vector3.up * restMoveHeight * deltaTime / restMoveTime;
                    }

                    Vector3 curveOffset = Vector3.Lerp(Vector3.zero, this.curveOffset, curSubTime / curveSubTime);
                    tr.position = initPos + curveOffset;
                    if (curSubTime <= 0)
                    {
                        curTime = 0;
                        curSubTime = 0;
                        restState = Rest_State_Start;
                    }
                }

                // If the boss turned angry when no rest move had started (curSubTime 0), the
                // transition ends at once.
                if (curSubTime <= 0)
                    startAngry = false;

                if (!bossAni.isPlaying)
                    PlayAnimation(Animation_Name_Fly, true);
            }

            // The angry script starts only after the transition is done and the Angry clip has
            // ended.
            if (!startAngry && !bossAni.IsPlaying(Animation_Name_Angry))
            {
                UpdateAttackLogic(angryData);
            }
        }

        // Faces opposite to the track direction every frame, whatever the state.
        tr.forward = -GetDirectionLerp(trackInfo);

        // Shows the invincible effect when the Angry clip reaches its keyframe, or at once if the
        // Angry clip is not playing.
        if (!isInvincibleFrame)
        {
            if (bossAni.IsPlaying(Animation_Name_Angry))
            {
                if (bossAni[Animation_Name_Angry].time >= invincibleKeyframe.GetKeyFrameTime(bossAni[Animation_Name_Angry].length))
                {
                    isInvincibleFrame = true;
                    invincibleEffect.SetActive(true);
                }
            }
            else
            {
                isInvincibleFrame = true;
                invincibleEffect.SetActive(true);
            }
        }
    }

    private void UpdateAttackLogic(BossAttackData[] attackData)
    {
        // After each full pass, the next minion HP tier is used. With three tiers, passes 1, 2 and
        // 3 onward use tiers 0, 1 and 2.
        if (attackIndex >= attackData.Length)
        {
            attackIndex = 0;
            if (enemyHpIndex < BossDataManager.Instance.enemyHP.Length - 1)
            {
                enemyHpIndex++;
            }
        }

        // Rest entries start at once, because their interval is the hold time in Rest_State_Still.
        // Other entries wait their interval first.
        float interval = attackData[attackIndex].attackType == BossAttackData.AttackType.休息 ? 0 : attackData[attackIndex].interval;
        if (curTime <= interval)
        {
            curTime += Time.deltaTime;
            if (curTime >= interval)
            {
                curSubTime = 0;
                attackSubIndex = 0;
                if (attackData[attackIndex].attackType == BossAttackData.AttackType.休息)
                {
                    // Picks a random curve for this rest, or none if curveData is null.
                    curCurveData = curveData != null ? curveData[Random.Range(0, curveData.Length)] : null;
                    if (curCurveData != null)
                    {
                        curCurveData.TransformBezierUtil(curCurve);
                        // The curve spans the whole rest: the move back, the hold and the move
                        // forward. For example, restMoveTime 1 and interval 3 give 5.
                        curCurve.duration = 2 * restMoveTime + attackData[attackIndex].interval;
                    }

                    // Rest offsets are measured from where the boss is now.
                    initPos = transform.position;
                    curCurveTime = 0;
                    sightEffect.SetActive(true);
                    isShowFinger = true;
                    // The invincible effect is hidden while the boss can be damaged.
                    if (invincibleEffect)
                        invincibleEffect.SetActive(false);
                }
            }
        }
        else
        {
            if (attackData[attackIndex].attackType == BossAttackData.AttackType.抛出小怪)
            {
                if (attackSubIndex < attackData[attackIndex].ids.Length)
                {
                    BossThrowData throwData = BossDataManager.Instance.throwData[attackData[attackIndex].ids[attackSubIndex]];
                    // The hand is chosen once per throw. Random.Range(0, 100) returns 0 to 99, so
                    // a leftProbability of 30 gives a 30% chance of the left hand.
                    if (curSubTime == 0)
                        isLeftHand = Random.Range(0, 100) < throwData.leftProbability;
                    curSubTime += Time.deltaTime;
                    // keyTime is the number of seconds into the throw clip at which the minions
                    // leave the hand.
                    float keyTime = isLeftHand ? leftKeyFrame.GetKeyFrameTime(leftTime) : rightKeyFrame.GetKeyFrameTime(rightTime);
                    // PlayAnimation returns early while the clip is playing, so calling it every
                    // frame does not restart the throw.
                    if (curSubTime >= attackData[attackIndex].subInterval)
                    {
                        PlayAnimation(isLeftHand ? Animation_Name_ThrowLeft : Animation_Name_ThrowRight, false, true);
                    }

                    // For example, subInterval 1 and keyTime 0.4 start the clip at 1 s and release
                    // the minions at 1.4 s.
                    if (curSubTime >= attackData[attackIndex].subInterval + keyTime)
                    {
                        curSubTime = 0;
                        attackSubIndex++;
                        // Spawns one minion per track entry of throwData at the chosen hand.
                        CreateThrowEnemy(isLeftHand ? leftHand.position : rightHand.position, throwData.trackData);
                    }
                }
                else
                {
                    // The next entry starts only when no minion from this boss is ahead of the
                    // player.
                    if (CheckEnemyExit())
                    {
                        attackIndex++;
                        curTime = 0;
                        restState = Rest_State_Start;
                    }
                }
            }
            else if (attackData[attackIndex].attackType == BossAttackData.AttackType.召唤小怪)
            {
                if (attackSubIndex < attackData[attackIndex].callIds.Length)
                {
                    // Each call entry has its own delay, counted from the previous call.
                    BossCallData callData = BossDataManager.Instance.callData[attackData[attackIndex].callIds[attackSubIndex].id];
                    curSubTime += Time.deltaTime;
                    if (curSubTime >= attackData[attackIndex].callIds[attackSubIndex].interval)
                    {
                        curSubTime = 0;
                        attackSubIndex++;
                        PlayAnimation(Animation_Name_Call, false, true);
                        CreateCallEnemy(callData);
                    }
                }
                else
                {
                    if (CheckEnemyExit())
                    {
                        attackIndex++;
                        curTime = 0;
                        restState = Rest_State_Start;
                    }
                }
            }
            else if (attackData[attackIndex].attackType == BossAttackData.AttackType.休息)
            {
                float deltaTime;
                if (restState == Rest_State_Start)
                {
                    // With restMoveTime 0 there is no movement, and this phase ends at once
                    // because curSubTime 0 >= 0.
                    if (restMoveTime != 0)
                    {
                        // Same limit as in the fall, so the total move back is exactly
                        // restMoveDistance and restMoveHeight.
                        deltaTime = curSubTime + Time.deltaTime <= restMoveTime ? Time.deltaTime : restMoveTime - curSubTime;
                        curSubTime += Time.deltaTime;
                        initPos -= MoveBack(trackInfo, restMoveDistance * deltaTime / restMoveTime);
                        initPos += Vector3.down * restMoveHeight * deltaTime / restMoveTime;
                    }

                    if (curSubTime >= restMoveTime)
                    {
                        // curSubTime stays at restMoveTime so the End phase counts down the same
                        // span, and the forward move matches the backward one.
                        curSubTime = restMoveTime;
                        curRestTime = 0;
                        restState = Rest_State_Still;
                    }
                }
                else if (restState == Rest_State_Still)
                {
                    if (curRestTime < attackData[attackIndex].interval)
                    {
                        curRestTime += Time.deltaTime;
                    }
                    else
                    {
                        curRestTime = 0;
                        restState = Rest_State_End;
                    }
                }
                else if (restState == Rest_State_End)
                {
                    if (restMoveTime != 0)
                    {
                        // Counts down, and limits the last step so the boss returns exactly to its
                        // pre-rest path.
                        deltaTime = curSubTime - Time.deltaTime >= 0 ? Time.deltaTime : curSubTime;
                        curSubTime -= Time.deltaTime;
                        initPos += MoveForward(trackInfo, restMoveDistance * deltaTime / restMoveTime);
                        initPos += Vector3.up * restMoveHeight * deltaTime / restMoveTime;
                    }

                    if (curSubTime <= 0)
                    {
                        curTime = 0;
                        curSubTime = 0;
                        attackIndex++;
                        restState = Rest_State_Start;
                        sightEffect.SetActive(false);
                        isShowFinger = false;
                        if (GameRunUI.instance)
                            GameRunUI.instance.m_bossUI.ShowBossFinger(false, Vector3.zero);
                        // The rest is over, so the Angry clip plays again and the invincible
                        // effect is set to reappear.
                        if(invincibleEffect)
                        {
                            PlayAnimation(Animation_Name_Angry, false, false);
                            isInvincibleFrame = false;
                        }
                    }
                }

                // Sets the base position, then adds the curve point, evaluated at the seconds
                // elapsed and rotated into the boss's facing.
                tr.position = initPos;
                if (curCurveData != null)
                {
                    curCurveTime += Time.deltaTime;
                    Vector3 curvePos = curCurve.GetPointAtDistance(curCurveTime);
                    tr.position = initPos + tr.rotation * curvePos;
                }
            }
        }

        // Falls back to the looping Fly clip whenever no other clip is playing.
        if (!bossAni.isPlaying)
            PlayAnimation(Animation_Name_Fly, true);
    }

    private void CreateThrowEnemy(Vector3 position, BossThrowTrackData[] trackData)
    {
        for (int i = 0; i < trackData.Length; i++)
        {
            // Uses enemy id 1 when the entry lists no ids.
            int enemyId = 1;
            if (trackData[i].enemyId.Length > 0)
            {
                enemyId = trackData[i].enemyId[Random.Range(0, trackData[i].enemyId.Length)];
            }

            GameObject enemyGO = SpawnManager.Instance.GetSpawnObject(SpawnType.小怪, enemyId);
            enemyGO.transform.position = position;
            enemyGO.SetActive(true);
            EnemyTrackInfo info = new EnemyTrackInfo();
            // Works on a clone, so moving the endpoint along the track leaves the boss's trackInfo
            // as it is.
            info.Clone(trackInfo);
            Vector3 endPoint = GetThrowEndPoint(trackData[i], info);
            Enemy enemy = enemyGO.GetComponent<Enemy>();
            EnemyAttributeBase enemyHP = BossDataManager.Instance.enemyHP[enemyHpIndex];
            // Minion HP comes from the current tier, matched by enemy id.
            enemy.InitThrow(info, enemyId, trackData[i].runSpeed, trackData[i].startSpeed, trackData[i].duration, (int) trackData[i].trackType, endPoint, trackData[i].distance > 0 ? -1 : 1, enemyHP.level, GetEnemyHP(enemyHP.HP, enemyId), new EnemyCallBack(EnemyCallBackEvt));
            enemyList.Add(enemy);
            BulletManager.instance.enemyList.Add(enemyGO);
        }
    }

    private void EnemyCallBackEvt(Enemy enemy)
    {
        enemyList.Remove(enemy);
        BulletManager.instance.enemyList.Remove(enemy.gameObject);
    }


    private Vector3 GetThrowEndPoint(BossThrowTrackData data, EnemyTrackInfo info)
    {
        // Subtracting endHeight gives the level the boss was placed at, before Init lifted it and
        // the fall lowered it.
        Vector3 endPoint = transform.position - Vector3.up * endHeight;
        if (data.distance > 0)
            endPoint += MoveForward(info, data.distance);
        else
            endPoint -= MoveBack(info, -data.distance);
        //处理轨迹类型
        endPoint += Quaternion.LookRotation(info.moveDir) * Vector3.right * info.curGround.roadWidth * ((int) data.trackType - trackId);
        return endPoint;
    }

    private void CreateCallEnemy(BossCallData callData)
    {
        int enemyId = 1;
        if (callData.enemyId.Length > 0)
        {
            enemyId = callData.enemyId[Random.Range(0, callData.enemyId.Length)];
        }

        GameObject enemyGO = SpawnManager.Instance.GetSpawnObject(SpawnType.小怪, enemyId);
        // The minion appears callData.height above the level the boss was placed at.
        enemyGO.transform.position = transform.position + Vector3.up * (callData.height - endHeight);
        enemyGO.SetActive(true);
        int curveId = callData.curveId[Random.Range(0, callData.curveId.Length)];
        // A curveId of -1 means the minion gets no curve. Otherwise it gets a clone of the shared
        // curve.
        BezierData data = curveId == -1 ? null : BezierCurveManager.Instance.bezier[curveId].Clone();
        Enemy enemy = enemyGO.GetComponent<Enemy>();

        EnemyTrackInfo info = new EnemyTrackInfo();
        info.Clone(trackInfo);

        if (callData.distance > 0)
            enemyGO.transform.position += MoveForward(info, callData.distance);
        else
            enemyGO.transform.position -= MoveBack(info, -callData.distance);

        // Ground and track point are recorded after the distance move but before dis_offset. The
        // second pair is recorded after dis_offset.
        Ground ground = info.curGround;
        TrackIndexAndOffset trackPoint = new TrackIndexAndOffset();
        trackPoint.Clone(info.trackPoint);

        if (callData.dis_offset > 0)
            enemyGO.transform.position += MoveForward(info, callData.dis_offset);
        else
            enemyGO.transform.position -= MoveBack(info, -callData.dis_offset);

        Ground groundPoint = info.curGround;

        Vector3 direction = enemy.GetDirectionLerp(info);
        // The minion faces along the track if dirType is 与主角同向, and the opposite way otherwise.
        enemyGO.transform.forward = direction * (callData.dirType == EnemyControl.EnemyDirType.与主角同向 ? 1 : -1);

        TrackIndexAndOffset trackPointDir = new TrackIndexAndOffset();
        trackPointDir.Clone(info.trackPoint);

        EnemyAttributeBase enemyHP = BossDataManager.Instance.enemyHP[enemyHpIndex];

        // Unlike throws, the lane offset here is absolute (roadWidth * trackType + shift), not
        // relative to trackId. For example, lane 1, width 3 and shift 0.5 give 3.5 units.
        enemyGO.transform.position += Quaternion.LookRotation(direction) * Vector3.right * (info.curGround.roadWidth * (int) callData.trackType + callData.shift);
        enemy.Init(data, enemyId, callData.enterSpeed, callData.runSpeed, (int) callData.trackType, callData.dirType, 0, 0, callData.shift, callData.height, callData.dis_offset, enemyHP.level, GetEnemyHP(enemyHP.HP, enemyId), false, new EnemyCallBack(EnemyCallBackEvt));
        enemy.SetEnemyControlPos(trackPoint, trackPointDir, ground, groundPoint);
        enemyList.Add(enemy);
        BulletManager.instance.enemyList.Add(enemyGO);
    }

    private int GetEnemyHP(EnemyHP[] hp, int enemyId)
    {
        // Linear search by enemy id. A missing id logs an error and returns 0.
        for (int i = 0; i < hp.Length; i++)
        {
            if (hp[i].enemyID == enemyId)
                return hp[i].HP;
        }

        HowinLog.Error("Enemy血量错误");
        return 0;
    }

    private bool CheckEnemyExit()
    {
        for (int i = 0; i < enemyList.Count; i++)
        {
            // A positive dot product means the minion is ahead of the player. An empty list
            // returns true.
            if (Vector3.Dot(PlayerControl.Instance.trans.forward, enemyList[i].transform.position - PlayerControl.Instance.trans.position) > 0)
                return false;
        }

        return true;
    }


    public void PlayAnimation(string name, bool loop, bool isCrossFade = false)
    {
        // Only bossAni is checked. The other two components follow whatever bossAni does.
        if (bossAni.IsPlaying(name)) return;
        AnimationExpend.PlayAnimation(umbrellaAni, name, loop, isCrossFade);
        AnimationExpend.PlayAnimation(bossAni, name, loop, isCrossFade);
        AnimationExpend.PlayAnimation(clothesAni, name, loop, isCrossFade);
    }


    public override void OnHurt()
    {
        if (curHP > 0)
        {
            // Damage counts only during a rest entry. Hits at other times show a tip instead.
            if (CheckRest())
            {
                // critAdd is used as a chance from 0 to 1, and a crit doubles the damage.
                bool isCrit = Random.Range(0f, 1f) < PlayerControl.Instance.equipProperty.critAdd;
                float randomScale = openAttackRandom ? Random.Range(0.9f, 1.1f) : 1;
                // Truncates before doubling. For example, attack 15 with scale 1.05 gives 15, or
                // 30 on a crit. A result of 0 becomes 1.
                int damage = (int) (PlayerControl.Instance.equipProperty.attack * randomScale) * (isCrit ? 2 : 1);
                if (damage == 0)
                    damage = 1;
                curHP -= damage;
                // A hit hides the pointer until the next rest shows it again.
                isShowFinger = false;
                if(GameRunUI.instance)
                    GameRunUI.instance.m_bossUI.ShowBossFinger(false, Vector3.zero);
                
                if (curHP > 0)
                {
                    // For example, HP 1000, curHP 290 and angryProbability 30 give 29 < 30, so the
                    // boss turns angry. The state check makes this happen only once.
                    if (curState != State_Angry && 100 * curHP / HP < angryProbability)
                    {
                        curState = State_Angry;
                        startAngry = true;
                        curTime = 0;
                        attackIndex = 0;
                        PlayAnimation(Animation_Name_Angry, false);
                        // Records the curve offset and rest progress so UpdateBossState can ease
                        // the boss back to the path.
                        curveOffset = tr.position - initPos;
                        curveSubTime = curSubTime;
                        sightEffect.SetActive(false);
                        if (invincibleEffect)
                            isInvincibleFrame = false;
                    }
                    else
                    {
                        // Stopping first means the hurt clip restarts even if that same clip is
                        // already playing, since PlayAnimation skips clips that are playing.
                        bossAni.Stop();
                        PlayAnimation(Random.Range(0, 2) == 0 ? Animation_Name_Hurt1 : Animation_Name_Hurt2, false);
                    }

                    if (MusicManager.instance)
                        MusicManager.instance.PlayShootEnemy();
                }
                else
                {
                    // Death: plays the death clip, switches to the boss camera clip and stops the
                    // player's run.
                    PlayAnimation(Animation_Name_Dead, false);
                    camera.SetActive(true);
                    cameraAni.Stop();
                    cameraAni.Play(cameraAni.clip.name);
                    PlayerControl.Instance.currentSpeed = trackInfo.curGround.moveSpeed;
                    PlayerControl.Instance.StopRun();
                    CameraFollow.Instance.cam.gameObject.SetActive(false);
                    GroundManager.instance.groundType = GroundType.Normal;
                    LevelModelManager.Instance.AddTargetProgress(LevelType.Boss, 1);
                    // Undoes the rest displacement still applied. curSubTime equals the fraction
                    // currently displaced in every rest phase, and the curve offset is dropped.
                    if (curSubTime > 0)
                    {
                        if (restMoveTime != 0)
                        {
                            initPos += MoveForward(trackInfo, restMoveDistance * curSubTime / restMoveTime);
                            initPos += Vector3.up * restMoveHeight * curSubTime / restMoveTime;
                        }

                        tr.position = initPos;
                    }

                    // The boss stops being a bullet target but stays in the scene until LateUpdate
                    // cleans it up.
                    BulletManager.instance.enemyList.Remove(gameObject);
                    sightEffect.SetActive(false);
                }
                if (GameRunUI.instance)
                    GameRunUI.instance.m_bossUI.RefreshBlood(curHP);
            }
            else
            {
                if (GameRunUI.instance && CameraFollow.Instance.cam.gameObject.activeSelf)
                {
                    // The tip appears 10 units to the boss's left and 5 units above it.
                    Vector3 pos = transform.position - transform.right * 10 + transform.up * 5;
                    GameRunUI.instance.m_tipsUI.PlayBossNotDamage(CameraFollow.Instance.cam.WorldToScreenPoint(pos));
                }
            }
        }
    }

    public override bool CanShoot()
    {
        return true;
    }

    public override bool CheckDead()
    {
        return curHP <= 0;
    }

    public bool CheckRest()
    {
        // Checks the bounds because attackIndex can equal the list length until the next
        // UpdateAttackLogic wraps it.
        if (curState == State_Angry)
        {
            return attackIndex < angryData.Length && angryData[attackIndex].attackType == BossAttackData.AttackType.休息;
        }
        else
            return attackIndex < attackData.Length && attackData[attackIndex].attackType == BossAttackData.AttackType.休息;
    }

    public void PlayDeadEffect()
    {
        PlayEffect(deadEffect);
    }
}
