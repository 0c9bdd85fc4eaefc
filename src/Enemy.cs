/*
 * Moves one pooled runner-game enemy through a per-frame state machine run in LateUpdate. Init
 * starts it on a Bezier flight or a vertical fall, and InitThrow starts it on a thrown arc. A
 * spawn effect can hold it hidden and unshootable for a while first. Two track cursors,
 * enemyTrackIn and enemyTrackOut, are built by SetEnemyControlPos and must exist before the first
 * LateUpdate. Each frame can advance them by the player's distance so the enemy keeps pace with
 * the player's world. Falling leads to Enter or Line, Enter and Throw lead to Run, and
 * OnHurt/OnDead lead to Dead. Recycle fires the one-shot callbacks and returns the object to the
 * spawn pool.
 */
using UnityEngine;
using System.Collections.Generic;
using UI;

public class Enemy : EnemyBase
{
    /// <summary>
    /// Clip names looked up in enemyAni and umbrellaAni; a state only plays these if the clip
    /// exists on that Animation.
    /// </summary>
    private const string Ani_State_Fly = "Fly";
    private const string Ani_State_Fall = "Fall";
    private const string Ani_State_Run = "Run";
	private const string Ani_State_Dead = "Dead";
	private const string Ani_State_FlyHurt = "FlyHurt";
	private const string Ani_State_GroundHurt = "GroundHurt";
    /// <summary>
    /// In Run, trackId -1 plays the clip held by Ani_State_AttackLeft and trackId 1 the clip held
    /// by Ani_State_AttackRight, each only if enemyAni has a clip by that string.
    /// </summary>
    private const string Ani_State_AttackLeft = "Attack_Right";
    private const string Ani_State_AttackRight = "Attack_left";
    private const string Ani_State_Angry = "Angry";

    /// <summary>
    /// Selects the LateUpdate branch; Type_None, set on disable, makes OnDrawGizmosSelected skip
    /// drawing.
    /// </summary>
    public enum EnemyMoveType
    {
        Type_None,
        Type_CurveMove,
        Type_Fall,
        Type_Enter,
        Type_Run,
        Type_Dead,
        Type_Throw,
        Type_Line,
        Type_Escape,
    };

    /// <summary>
    /// Read only by GetNpcPassDir, which turns it into a SwipeDir.
    /// </summary>
    public enum NPCPassType
    {
        None,
        Up,
        Left,
        Right,
    }

    /// <summary>
    /// Current movement state; also decides CheckDead and which track cursor SetEscapeState and
    /// OnDead use.
    /// </summary>
    private EnemyMoveType type = EnemyMoveType.Type_None;
    private BezierUtil curCurve;
    /// <summary>
    /// Added to the fall speed each second; positive values fall downward, because the fall length
    /// grows curHeight and moves the body along Vector3.down.
    /// </summary>
    public float gravity;
    /// <summary>
    /// Seconds the spawn effect holds the enemy hidden before AfterEffectEvent shows it.
    /// </summary>
    public float delay;

    private float enterSpeed;
    private float runSpeed;
    public float deadForwardSpeed;
    public float deadHeightSpeed;
    public float deadHeightSpeedInBossLevel;
    /// <summary>
    /// Forward distance from the player at or under which a lane-changing runner switches to the
    /// player's lane.
    /// </summary>
    public float distance;
    public bool openAttackRandom;
    /// <summary>
    /// Seconds the angry phase lasts when enemyAni has no Angry clip.
    /// </summary>
    public float angryEffectTime;

    public Animation umbrellaAni;
    public Animation enemyAni;
    public GameObject effectObj;
    public GameObject angryEffect;

    public GameObject glove;
    public UISliderBlood blood;

    /// <summary>
    /// Per-level coin drop ranges; the first entry whose level matches is used, so the level passed
    /// to Init or InitThrow needs an entry here before the enemy dies, as OnDead reads its min and
    /// max counts.
    /// </summary>
    public EnemyLostCoin[] lostCoin;
    [HideInInspector]
    public NPCPassType npcPassType = NPCPassType.None;

    private EnemyLostCoin curLostCoin;
    

    /// <summary>
    /// Elapsed seconds, shared by the curve flight (used as the curve distance) and the throw arc
    /// (compared to throwTime).
    /// </summary>
    private float curTime;
    private Transform trans;
    private float startSpeed;
    private bool isChangeRoad = false;
    /// <summary>
    /// Lane index multiplied by the ground's roadWidth to place the enemy sideways; -1 and 1 also
    /// pick attack clips and escape sides.
    /// </summary>
    private int trackId;
    public EnemyTrackInfo enemyTrackIn;
    public EnemyTrackInfo enemyTrackOut;
    private EnemyControl.EnemyDirType dirType;
    /// <summary>
    /// Lateral offset the Line state ends on; when zero the enemy lands into Enter instead of Line.
    /// </summary>
    private float shiftTarget;
    /// <summary>
    /// Length of the Line state's pass; progress past it recycles the enemy.
    /// </summary>
    private float disTarget;

    /// <summary>
    /// Lateral offset at landing; Enter removes it gradually and Line blends it toward shiftTarget.
    /// </summary>
    private float shift;
    /// <summary>
    /// Origin of the curve flight in world space, carried forward with the out-track each frame.
    /// </summary>
    private Vector3 initPos;
    /// <summary>
    /// Smoothed copy of initPos that the curve is drawn from, so origin jumps ease in.
    /// </summary>
    private Vector3 prePos;
    /// <summary>
    /// Remaining hit points; reaching zero or below in OnHurt calls OnDead.
    /// </summary>
    private int curHP;
    private Renderer[] renderers;
    private bool isVisible = false;
    private Vector3 deadDir;
    private Vector3 endPos;
    private float throwTime;
    private Vector3 throwDir;
    private float throwDistance;
    private float throwGravity;
    public float escapeSpeed = 30;
    public int probability = 50;
    public float attackDistance = 20;
    public bool lookPlayer = true;

    /// <summary>
    /// Invoked once by Recycle, then cleared so a later Recycle of the same object cannot call it
    /// again.
    /// </summary>
    private CarrotBoss.EnemyCallBack _callback;
    /// <summary>
    /// True while effectObj is still shown; counts down effectTime independently of showDelay.
    /// </summary>
    private bool showEffect;
    /// <summary>
    /// True during the spawn delay; CanShoot returns false while it is set.
    /// </summary>
    private bool showDelay;
    private float effectTime;
    private bool isAttack;
    private float curEffectTime;

    /// <summary>
    /// Track distance from the player the still phase moves the enemy to before it waits.
    /// </summary>
    private float stillDis;
    private float stillTime;
    private float stillSpeed;
    /// <summary>
    /// Whether the Run state uses the hold-then-angry behaviour instead of normal running;
    /// SetStillState turns it on and the end of the angry phase turns it off.
    /// </summary>
    private bool isStillState;
    /// <summary>
    /// Remaining distance to cover before holding; its sign is folded into isStillFront.
    /// </summary>
    private float stillMoveDis = 0;
    private bool isStillFront;
    private float curStillTime = 0;
    private bool isSquare;
    private EnemyControl.RemoveEnemyEvent removeEnemyEvt;
    private bool isAngry;
    private int enemyId;
    private bool isTutorial;
    private float curAngryEffectTime;
    private bool hasAngryAni;

    [HideInInspector]
    public bool canUseTutorial = false;
    /// <summary>
    /// Caches the transform and makes sure a BezierUtil exists before Init can load a curve into
    /// it.
    /// </summary>
    private void Awake()
    {
        trans = transform;
        curCurve = GetComponent<BezierUtil>();
        if (curCurve == null)
            curCurve = gameObject.AddComponent<BezierUtil>();
    }

    /// <summary>
    /// Draws the loaded curve around the current origin in the editor once a movement state is
    /// active.
    /// </summary>
    void OnDrawGizmosSelected()
    {
        if (gameObject.activeSelf && type != EnemyMoveType.Type_None)
        {
            curCurve.OnDrawGizmosSelectedInPlayingMode(initPos, Quaternion.LookRotation(transform.forward));
        }
    }
    /// <summary>
    /// Resets every per-life value for a pooled instance. With curve data it starts in CurveMove at
    /// the curve's first point; without, it starts in Fall, and a spawn effect is used only when
    /// there is also no height. SetStillState must follow Init, because Init clears isStillState.
    /// initPos is taken from the current transform, so the caller positions the object first.
    /// </summary>
    public void Init(BezierData curveData, int enemyId, float enterSpeed, float runSpeed, int trackId, EnemyControl.EnemyDirType dirType, float shiftTarget, float disTarget, float shift, float height, float distance, int level, int HP, bool lookPlayer, CarrotBoss.EnemyCallBack _callback = null)
    {
        this.enemyId = enemyId;
        this.shiftTarget = shiftTarget;
        this.disTarget = disTarget;
        this.shift = shift;
        totalHeight = height;
        totalDistance = distance;
        this.lookPlayer = lookPlayer;
        // Tutorial enemies are collected by EnemyManager; once the set is full in an enemy level
        // the player stops running until they are cleared in OnDead.
        if (LevelModelManager.Instance.isEnemyTutorial)
        {
            isTutorial = true;
            canUseTutorial = false;
            EnemyManager.instance.enemyTutorialList.Add(this);
            if(EnemyManager.instance.CheckTutorialEnemyFull() && LevelModelManager.Instance.IsEnemyLevel())
                 PlayerControl.Instance.StopRun();
        }
        else
        {
            isTutorial = false;
        }

        // The amount the Line state slides sideways: with shift 3 and shiftTarget 1, totalShift is
        // 2, and the offset goes from 3 at the start to 3 - 2 = 1 at disTarget.
        totalShift = shift - shiftTarget;
        // Hides both models while the spawn effect plays; AfterEffectEvent shows them again.
        if (ShowEffect(curveData, height))
        {
            umbrellaAni.gameObject.SetActive(false);
            enemyAni.gameObject.SetActive(false);
        }

        initPos = transform.position;
        prePos = initPos;
        if (curveData != null)
        {
            curveData.TransformBezierUtil(curCurve);
            curCurve.OnFinished(OnFinished);
            type = EnemyMoveType.Type_CurveMove;
            // Curve points are local to the enemy's rotation and offset by initPos, matching how
            // LateUpdate places them.
            transform.position = trans.rotation * curCurve.GetPointAtDistance(0) + initPos;
        }
        else
        {
            type = EnemyMoveType.Type_Fall;
            startSpeed = 0;
            // With probability 50, Random.Range(0, 100) gives 0 to 99, so 50 of the 100 values
            // pass; a runSpeed of 0 never changes lanes.
            isChangeRoad = runSpeed != 0 && Random.Range(0, 100) < probability;
            curHeight = 0;
        }
        this.enterSpeed = enterSpeed;
        this.runSpeed = runSpeed;
        this.trackId = trackId;
        this.dirType = dirType;
        curTime = 0;
        curHP = HP;
        isVisible = false;
        isFirstShoot = false;
        isSkillShoot = false;
        isAttack = false;
        this._callback = _callback;
        // Same test as above with the same inputs, so both branches agree with the earlier hiding.
        if (!ShowEffect(curveData, height))
        {
            showEffect = false;
            showDelay = false;
            AfterEffectEvent();
        }
        else
        {
            showEffect = true;
            showDelay = true;
            // The value returned by PlayEffect is counted down each frame as the effect's
            // remaining lifetime.
            effectTime = PlayEffect(effectObj);
            if(MusicManager.instance) MusicManager.instance.PlayEnemyEnterByIndex(0);
        }
        blood.gameObject.SetActive(true);
        blood.init(level, curHP, HP, 0);
        // May be null when lostCoin has no entry for this level.
        curLostCoin = InitEnemyLostCoin(level);

        curEffectTime = 0;
        isStillState = false;
        if (angryEffect) angryEffect.SetActive(false);
        if(glove) glove.SetActive(false);
    }

    /// <summary>
    /// Turns on the still phase only for a positive stillSpeed; evt is called once by Recycle with
    /// isSquare, and the angry state and timer are reset for this life.
    /// </summary>
    public void SetStillState(float stillDis, float stillSpeed, float stillTime, bool isSquare, EnemyControl.RemoveEnemyEvent evt)
    {
        isStillState = stillSpeed > 0;
        this.stillDis = stillDis;
        this.stillSpeed = stillSpeed;
        this.stillTime = stillTime;
        this.isSquare = isSquare;
        removeEnemyEvt = evt;
        isAngry = false;
        curAngryEffectTime = 0;
    }

    /// <summary>
    /// Only ground spawns, with no curve and no fall height, use the entry effect, and only when
    /// one is assigned.
    /// </summary>
    private bool ShowEffect(BezierData curveData, float height)
    {
        return curveData == null && height == 0 && effectObj != null;
    }
    
    /// <summary>
    /// 特效播完开始播动画
    /// </summary>
    private void AfterEffectEvent()
    {
        enemyAni.gameObject.SetActive(true);
        if (type == EnemyMoveType.Type_CurveMove) {
            umbrellaAni.gameObject.SetActive(true);
            AnimationExpend.PlayAnimation(umbrellaAni, Ani_State_Fly, true, false);
            AnimationExpend.PlayAnimation(enemyAni, Ani_State_Fly, true, false);
        }
        else
        {
            umbrellaAni.gameObject.SetActive(false);
            AnimationExpend.PlayAnimation(enemyAni, Ani_State_Fall, true, false);
        }
        BulletManager.instance.AddEnemy(this.gameObject);
        prePos = initPos;
        if(isTutorial)
        {
            EnemyManager.instance.ShowTutorial();
        }
    }

    /// <summary>
    /// Linear search; the first entry with a matching level wins and no match returns null.
    /// </summary>
    private EnemyLostCoin InitEnemyLostCoin(int level)
    {
        for (int index = 0; index < lostCoin.Length; index++)
        {
            if (lostCoin[index].level == level)
            {
                return lostCoin[index];
            }
        }
        return null;
    }

    /// <summary>
    /// Sets up a throw that reaches endPos exactly after throwTime seconds. The vertical motion
    /// uses startSpeed and a solved gravity, and the horizontal motion is linear toward endPos's
    /// horizontal position. There is no out-track here, so the enemy depends on enemyTrackIn alone.
    /// </summary>
    public void InitThrow(EnemyTrackInfo enemyTrackIn, int enemyId, float runSpeed, float startSpeed, float throwTime, int trackId, Vector3 endPos, int dir , int level, int HP, CarrotBoss.EnemyCallBack _callback = null)
    {
        showEffect = false;
        showDelay = false;
        type = EnemyMoveType.Type_Throw;
        this.enemyTrackIn = enemyTrackIn;
        // A thrown minion has no out-track; one left from an earlier use would recycle it at once.
        enemyTrackOut = null;
        this.enemyId = enemyId;
        this.runSpeed = runSpeed;
        this.startSpeed = startSpeed;
        this.throwTime = throwTime;
        this.trackId = trackId;
        this.endPos = endPos;
        this.dirType = EnemyControl.EnemyDirType.与主角反向;
        this._callback = _callback;
        curTime = 0;
        curHP = HP;
        BulletManager.instance.AddEnemy(this.gameObject);
        isVisible = false;
        isFirstShoot = false;
        isSkillShoot = false;
        isAttack = false;

        float height = Vector3.Dot(Vector3.up, endPos - trans.position);
        // Solves height = v*t + g*t²/2 for g; for height 0, startSpeed 10 and throwTime 2, g =
        // 2*(0 - 20)/4 = -10, and the arc rises then returns to 0 at t = 2.
        throwGravity = 2 * (height - startSpeed * throwTime) / Mathf.Pow(throwTime, 2); //重力
        // Projects the start onto endPos's height so throwDir and throwDistance are purely
        // horizontal.
        Vector3 throwStart = trans.position;
        throwStart.y = endPos.y;
        throwDir = (endPos - throwStart).normalized;
        throwDistance = Vector3.Distance(endPos, throwStart);

        // dir flips the facing along the throw direction without changing the path.
        trans.forward = dir * throwDir;
        umbrellaAni.gameObject.SetActive(false);
        enemyAni.gameObject.SetActive(true);
        // Samples frame zero of the Fall clip and stops, freezing that pose for the flight.
        enemyAni[Ani_State_Fall].time = 0;
        enemyAni.Play(Ani_State_Fall);
        enemyAni.Sample();
        enemyAni.Stop();

        blood.gameObject.SetActive(true);
        blood.init(level, curHP, HP, 0);
        if (glove) glove.SetActive(true);
        curLostCoin = InitEnemyLostCoin(level);

        curEffectTime = 0;
        isStillState = false;
        // A thrown enemy never tracks the player's facing.
        lookPlayer = false;
        if (angryEffect) angryEffect.SetActive(false);
    }
    
    /// <summary>
    /// 现在没用了
    /// </summary>
    /// <returns></returns>
    private bool Visible()
    {
        if (!isVisible && enemyAni.gameObject.activeSelf)
        {
            for (int index = 0; index < renderers.Length; index++)
            {
                if (!renderers[index].isVisible)
                    return false;
            }
            isVisible = true;
        }
        return isVisible;
    }

    /// <summary>
    /// Builds fresh track cursors for a new life, each starting on the first node list of its
    /// ground, and lets RefreshGroundNode derive their positions and directions.
    /// </summary>
    public void SetEnemyControlPos(TrackIndexAndOffset trackPointIn, TrackIndexAndOffset trackPointOut, Ground in_ground, Ground out_ground)
    {
        enemyTrackIn = new EnemyTrackInfo();
        enemyTrackIn.trackPoint.curIndex = trackPointIn.curIndex;
        enemyTrackIn.trackPoint.deltaDistance = trackPointIn.deltaDistance;
        enemyTrackIn.curGround = in_ground;
        enemyTrackIn.curGroundNodes = in_ground.trackNodes[0].nodes;

        enemyTrackOut = new EnemyTrackInfo();
        enemyTrackOut.trackPoint.curIndex = trackPointOut.curIndex;
        enemyTrackOut.trackPoint.deltaDistance = trackPointOut.deltaDistance;
        enemyTrackOut.curGround = out_ground;
        enemyTrackOut.curGroundNodes = out_ground.trackNodes[0].nodes;

        RefreshGroundNode(enemyTrackIn);
        RefreshGroundNode(enemyTrackOut);
    }

    /// <summary>
    /// Called by the curve when it ends; the enemy then falls from wherever the curve left it, with
    /// curHeight reset so it drops totalHeight.
    /// </summary>
    private void OnFinished(BezierUtil bezier)
    {
        type = EnemyMoveType.Type_Fall;
        startSpeed = 0;
        isChangeRoad = runSpeed != 0 && Random.Range(0, 100) < probability;
        umbrellaAni.gameObject.SetActive(false);
        AnimationExpend.PlayAnimation(enemyAni, Ani_State_Fall, true, false);
        curHeight = 0;
    }

    /// <summary>
    /// Pooled objects are disabled on return, so the next life starts from Type_None until Init or
    /// InitThrow runs.
    /// </summary>
    private void OnDisable()
    {
        type = EnemyMoveType.Type_None;
    }

    /// <summary>
    /// Progress of the Enter or Line state, measured in the same units as totalDistance and
    /// disTarget.
    /// </summary>
    private float curDistance;
    /// <summary>
    /// Its sign picks the direction Enter and Line move along the out-track, positive moving back
    /// and negative moving forward; Enter uses its absolute value as the length.
    /// </summary>
    private float totalDistance;
    private float curHeight;
    private float totalHeight;
    float totalShift = 0; //敌人贯穿效果

    /// <summary>
    /// Checks for recycling every frame, even when the game is not running; movement only runs in
    /// the Running state. Each branch moves the track cursors itself, and CheckAnimationState then
    /// restores a looping clip if a one-shot clip has ended.
    /// </summary>
    private void LateUpdate()
    {
        if (CheckRecycle())
        {
            Recycle();
        }
        else if (Master.GameState == GameState.Running)
        {
            // During the spawn delay the enemy and curve origin are carried along the out-track by
            // the player's distance. The in-track is advanced too, so both cursors stay in step
            // for later states.
            if (showDelay)
            {
                curEffectTime += Time.deltaTime;
                Vector3 outStep = MoveForward(enemyTrackOut, PlayerControl.Instance.running.GetDeltaDistance());
                initPos += outStep;
                trans.forward = GetDirectionLerp(enemyTrackOut) * (dirType == EnemyControl.EnemyDirType.与主角反向 ? -1 : 1);
                trans.position += outStep;
                MoveForward(enemyTrackIn, PlayerControl.Instance.running.GetDeltaDistance());
                if (curEffectTime >= delay)
                {
                    showDelay = false;
                    AfterEffectEvent();
                }
            }
            else
            {
                // The effect's lifetime runs separately from the delay; the effect is hidden once
                // its time is used up.
                if (showEffect)
                {
                    if (effectTime > 0) effectTime -= Time.deltaTime;
                    if (effectTime <= 0)
                    {
                        showEffect = false;
                        effectObj.SetActive(false);
                    }
                }
                if (type == EnemyMoveType.Type_CurveMove)
                {
                    // Elapsed seconds are passed straight as the curve distance. The Lerp with
                    // Time.deltaTime * 10 moves prePos about a sixth of the way to initPos per
                    // frame at 60 frames per second.
                    curTime += Time.deltaTime;
                    Vector3 tempPos = curCurve.GetPointAtDistance(curTime);
                    initPos += MoveForward(enemyTrackOut, PlayerControl.Instance.running.GetDeltaDistance());
                    prePos = Vector3.Lerp(prePos, initPos, Time.deltaTime * 10);
                    trans.forward = GetDirectionLerp(enemyTrackOut) * (dirType == EnemyControl.EnemyDirType.与主角反向 ? -1 : 1);
                    trans.position = (trans.rotation * tempPos + prePos);
                    MoveForward(enemyTrackIn, PlayerControl.Instance.running.GetDeltaDistance());
                }
                else if (type == EnemyMoveType.Type_Fall)
                {
                    // Constant-acceleration step: distance = v*dt + g*dt²/2, then v grows by g*dt.
                    float fallLength = startSpeed * Time.deltaTime + gravity * Mathf.Pow(Time.deltaTime, 2) / 2;
                    startSpeed += gravity * Time.deltaTime;
                    curHeight += fallLength;

                    if (curHeight >= totalHeight)
                    {
                        // Cuts the last step so the drop totals exactly totalHeight: with
                        // totalHeight 10, 9 already fallen and a step of 2, curHeight becomes 11
                        // and the body moves 2 + 10 - 11 = 1.
                        trans.position += Vector3.down * (fallLength + totalHeight - curHeight);
                        curDistance = 0;
                        if (shiftTarget == 0)
                        {
                            type = EnemyMoveType.Type_Enter;
                            // A still-phase enemy lands without its glove; the glove is shown once
                            // the angry phase ends.
                            if (glove) glove.SetActive(!isStillState);
                            AnimationExpend.PlayAnimation(enemyAni, Ani_State_Run, true, false);
                        }
                        else
                        {
                            type = EnemyMoveType.Type_Line;
                            if (glove) glove.SetActive(true);
                        }
                    }
                    else
                    {
                        trans.position += Vector3.down * fallLength; //垂直掉落
                    }
                }
                else if (type == EnemyMoveType.Type_Throw)
                {
                    // The last step is clamped to the time left, so the vertical and horizontal
                    // motion end exactly at endPos; curTime still gains a full frame, which ends
                    // the throw.
                    float deltaTime = curTime + Time.deltaTime <= throwTime ? Time.deltaTime : throwTime - curTime;
                    float tempHeight = startSpeed * deltaTime + throwGravity * Mathf.Pow(deltaTime, 2) / 2;
                    startSpeed += throwGravity * deltaTime;
                    trans.position += Vector3.up * tempHeight + throwDir * throwDistance * deltaTime / throwTime; //水平移动
                    curTime += Time.deltaTime;
                    if (curTime >= throwTime)
                    {
                        type = EnemyMoveType.Type_Run;
                    }
                }
                else if (type == EnemyMoveType.Type_Line)
                {
                    // Moves forward the share of disTarget covered this frame, so percent is the
                    // per-frame fraction, not the total. Reaching disTarget recycles the enemy
                    // before it is moved.
                    float fromPercent = curDistance / disTarget;
                    curDistance += enterSpeed * Time.deltaTime;
                    if (curDistance >= disTarget)
                    {
                        curDistance = disTarget;
                        Recycle();
                        return;
                    }

                    float percent = curDistance / disTarget - fromPercent;

                    MoveForward(enemyTrackOut, PlayerControl.Instance.running.GetDeltaDistance());
                    MoveForward(enemyTrackIn, PlayerControl.Instance.running.GetDeltaDistance());
                    // Both cursors first follow the player, then the out-track is moved back for
                    // positive totalDistance (forward for negative) by this frame's share of it.
                    if (totalDistance > 0) MoveBack(enemyTrackOut, totalDistance * percent);
                    else MoveForward(enemyTrackOut, -totalDistance * percent);

                    // Position is the out-track point plus a sideways offset of the lane plus the
                    // shift blended toward shiftTarget as curDistance approaches disTarget.
                    trans.position = enemyTrackOut.start + enemyTrackOut.moveDir * enemyTrackOut.trackPoint.deltaDistance +
                                     (Quaternion.LookRotation(GetDirectionLerp(enemyTrackOut)) *
                                      Vector3.right
                                      * (enemyTrackOut.curGround.roadWidth * trackId + shift - totalShift * curDistance / disTarget));
                    if (lookPlayer)
                    {
                        trans.forward = -GetDirectionLerp(enemyTrackOut);
                    }
                    else
                    {
                        // Without lookPlayer the enemy faces its target lane point on the
                        // in-track.
                        Vector3 end = enemyTrackIn.start + enemyTrackIn.moveDir * enemyTrackIn.trackPoint.deltaDistance +
                        (Quaternion.LookRotation(GetDirectionLerp(enemyTrackIn)) * Vector3.right * (enemyTrackIn.curGround.roadWidth * trackId + shiftTarget));
                        trans.forward = (end - trans.position).normalized;
                    }
                }
                else if (type == EnemyMoveType.Type_Enter)
                {
                    // While the ground hurt clip plays the enemy does not walk and instead rides
                    // along with the player's distance on both cursors. Otherwise it walks
                    // enterSpeed per second on the out-track only. The lateral shift is removed in
                    // proportion: with totalDistance -20, shift 4 and a 5-unit step from the
                    // start, percent falls from 1 to 0.75 and the enemy moves 4 * 0.25 = 1
                    // sideways.
                    bool isHurt = enemyAni.IsPlaying(Ani_State_GroundHurt);
                    float fromPercent = Mathf.Abs(totalDistance) > 0 ? 1 - curDistance / Mathf.Abs(totalDistance) : 0;
                    float distance = isHurt ? 0 : enterSpeed * Time.deltaTime;
                    curDistance += distance;
                    if (curDistance >= Mathf.Abs(totalDistance))
                    {
                        // Trims the final step to land exactly on the end of the entry, then hands
                        // over to Run.
                        distance -= curDistance - Mathf.Abs(totalDistance);
                        curDistance = Mathf.Abs(totalDistance);

                        type = EnemyMoveType.Type_Run;
                    }
                    float percent = Mathf.Abs(totalDistance) > 0 ? 1 - curDistance / Mathf.Abs(totalDistance) : 0;
                    float deltaDistance = isHurt ? PlayerControl.Instance.running.GetDeltaDistance() : 0;
                    MoveForward(enemyTrackIn, deltaDistance);
                    trans.position += MoveForward(enemyTrackOut, deltaDistance);
                    trans.position += totalDistance > 0 ? -MoveBack(enemyTrackOut, distance) : MoveForward(enemyTrackOut, distance);
                    trans.position += Quaternion.LookRotation(-GetDirectionLerp(enemyTrackOut)) * Vector3.right * shift * (fromPercent - percent);
                    // An enemy that only sidesteps, with no entry speed, keeps facing the player.
                    if (enterSpeed == 0 && shift != 0) trans.LookAt(PlayerControl.Instance.trans);
                    else
                    {
                        if (lookPlayer)
                        {
                            //固定转向玩家
                            trans.forward = GetDirectionLerp(enemyTrackOut) * (dirType == EnemyControl.EnemyDirType.与主角反向 ? -1 : 1);
                        }
                        else
                        {
                            Vector3 end = enemyTrackIn.start + enemyTrackIn.moveDir * enemyTrackIn.trackPoint.deltaDistance +
                                         Quaternion.LookRotation(GetDirectionLerp(enemyTrackIn)) * Vector3.right * enemyTrackIn.curGround.roadWidth *trackId  ;
                            // If the lane point is still ahead in the direction of travel, the
                            // enemy faces along the track; once it has passed, it turns toward the
                            // point.
                            if (Vector3.Dot(GetDirectionLerp(enemyTrackIn) * (totalDistance < 0 ? -1 : 1), end - trans.position) > 0)
                                trans.forward = GetDirectionLerp(enemyTrackIn) * (dirType == EnemyControl.EnemyDirType.与主角反向 ? -1 : 1);
                            else
                            {
                                trans.forward = (end - trans.position).normalized;
                            }
                        }

                    }
                    // On entering Run in the still phase, the track gap to the player minus
                    // stillDis gives how far to move; its sign sets isStillFront and the distance
                    // is kept positive.
                    if (isStillState && type == EnemyMoveType.Type_Run)
                    {
                        stillMoveDis = (enemyTrackIn - PlayerControl.Instance.playerTrackInfo) - stillDis;
                        isStillFront = stillMoveDis > 0;
                        if (stillMoveDis < 0) stillMoveDis = -stillMoveDis;
                        curStillTime = 0;
                    }
                }
                else if (type == EnemyMoveType.Type_Run)
                {
                    // Tutorial enemies stay where they entered and only loop the Run clip; the
                    // return also skips CheckAnimationState.
                    if(isTutorial)
                    {
                        if(!enemyAni.isPlaying)
                        {
                            AnimationExpend.PlayAnimation(enemyAni, Ani_State_Run, true, false);
                        }
                        return;
                    }
                    // Still phase: close the gap at stillSpeed with the last step clamped, then
                    // wait stillTime, then show anger. Anger ends when the Angry clip stops, or
                    // after angryEffectTime if there is no such clip. Normal running then resumes
                    // with the glove shown. The enemy rides with the player's distance throughout.
                    if (isStillState)
                    {
                        if (stillMoveDis > 0)
                        {
                            float distance = stillMoveDis - stillSpeed * Time.deltaTime >= 0 ? stillSpeed * Time.deltaTime : stillMoveDis;
                            stillMoveDis -= stillSpeed * Time.deltaTime;
                            if (isStillFront)
                                trans.position -= MoveBack(enemyTrackIn, distance);
                            else
                                trans.position += MoveForward(enemyTrackIn, distance);
                        }
                        else
                        {
                            if (!isAngry)
                            {
                                if (curStillTime < stillTime)
                                    curStillTime += Time.deltaTime;
                                else
                                {
                                    hasAngryAni = CheckAnimationExist(Ani_State_Angry);
                                    if (hasAngryAni)
                                    {
                                        AnimationExpend.PlayAnimation(enemyAni, Ani_State_Angry, false, false);
                                    }
                                    isAngry = true;
                                    if (angryEffect) PlayEffect(angryEffect);
                                }
                            }
                            else
                            {
                                if (!hasAngryAni)
                                {
                                    if (curAngryEffectTime < angryEffectTime)
                                    {
                                        curAngryEffectTime += Time.deltaTime;
                                    }
                                    else
                                    {
                                        isStillState = false;
                                        if (glove) glove.SetActive(true);
                                        if (angryEffect) angryEffect.SetActive(false);
                                    }
                                }
                                else
                                {
                                    if (!enemyAni.isPlaying || !enemyAni.IsPlaying(Ani_State_Angry))
                                    {
                                        isStillState = false;
                                        if (glove) glove.SetActive(true);
                                        if (angryEffect) angryEffect.SetActive(false);
                                    }
                                }
                            }
                        }

                        trans.position += MoveForward(enemyTrackIn, PlayerControl.Instance.running.GetDeltaDistance());
                        trans.forward = GetDirectionLerp(enemyTrackIn) * (dirType == EnemyControl.EnemyDirType.与主角反向 ? -1 : 1);
                    }
                    else
                    {
                        // A negative runSpeed reverses travel along the track relative to the
                        // facing direction set below.
                        if (dirType == EnemyControl.EnemyDirType.与主角反向)
                        {
                            if(runSpeed < 0)
                            {
                                trans.position += MoveForward(enemyTrackIn, -runSpeed * Time.deltaTime); //加速
                            }
                            else
                            {
                                trans.position -= MoveBack(enemyTrackIn, runSpeed * Time.deltaTime); //水平移动
                            }
                            trans.forward = -GetDirectionLerp(enemyTrackIn);
                        }
                        else
                        {
                            if(runSpeed < 0)
                            {
                                trans.position -= MoveBack(enemyTrackIn, -runSpeed * Time.deltaTime); //加速
                            }
                            else
                            {
                                trans.position += MoveForward(enemyTrackIn, runSpeed * Time.deltaTime); //水平移动
                            }
                            trans.forward = GetDirectionLerp(enemyTrackIn);
                        }
                        // Switches to the player's lane at most once per life, when it comes
                        // within distance in front of the player.
                        if (isChangeRoad && Vector3.Dot(PlayerControl.Instance.trans.forward, trans.position - PlayerControl.Instance.trans.position) <= distance)
                        {
                            isChangeRoad = false;
                            trackId = PlayerControl.Instance.character.trackId;
                        }

                        if (enterSpeed == 0 && shift != 0) trans.LookAt(PlayerControl.Instance.trans);
                        // The attack clip starts at most once per life, as isAttack is reset only
                        // by Init and InitThrow; lane 0 plays no attack clip.
                        if (!isAttack && Vector3.Dot(PlayerControl.Instance.trans.forward, trans.position - PlayerControl.Instance.trans.position) < attackDistance)
                        {
                            isAttack = true;
                            if (trackId == -1 && enemyAni.GetClip(Ani_State_AttackLeft) != null)
                            {
                                AnimationExpend.PlayAnimation(enemyAni, Ani_State_AttackLeft, false, false);
                            }
                            else if (trackId == 1 && enemyAni.GetClip(Ani_State_AttackRight) != null)
                            {
                                AnimationExpend.PlayAnimation(enemyAni, Ani_State_AttackRight, false, false);
                            }
                        }
                    }
                    // Steers sideways toward the lane centre only for moving runners.
                    if (runSpeed != 0) CheckTrack(enemyTrackIn);
                }
                else if (type == EnemyMoveType.Type_Dead)
                {
                    // Dead enemies drift away from their last facing and rise, faster or slower
                    // while a boss is present, until CheckRecycle sees the dead clip finished.
                    float riseSpeed = BossDataManager.Instance.IsBossAppear ? deadHeightSpeedInBossLevel : deadHeightSpeed;
                    trans.position += deadDir * Time.deltaTime * deadForwardSpeed +
                                     Vector3.up * Time.deltaTime * riseSpeed;
                }
                else if (type == EnemyMoveType.Type_Escape)
                {
                    // Escaping enemies keep running straight along the facing set by
                    // SetEscapeState until they fall behind and are recycled.
                    trans.position += trans.forward * Time.deltaTime * escapeSpeed;
                }

                CheckAnimationState();
            }
        }
    }

    /// <summary>
    /// Walks the Animation's states comparing names exactly.
    /// </summary>
    private bool CheckAnimationExist(string name)
    {
        foreach (AnimationState ani in enemyAni)
        {
            if (ani.name.Equals(name))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Sends a living enemy sideways off the road, not one already in Line or Escape. Lane -1 faces
    /// left of the track and lane 1 faces right. Any other lane picks a side at random, with
    /// Random.Range(0, 2) giving 0 or 1.
    /// </summary>
    public override void SetEscapeState()
    {
        if (!CheckDead() && type != EnemyMoveType.Type_Line && type != EnemyMoveType.Type_Escape)
        {
            // Runners follow the in-track; every other state is measured against the out-track.
            EnemyTrackInfo trackInfo = (type == EnemyMoveType.Type_Run ? enemyTrackIn : enemyTrackOut);
            Vector3 dir = Quaternion.LookRotation(GetDirectionLerp(trackInfo))*Vector3.right;
            if (trackId == -1)
            {
                trans.forward = -dir;
            }
            else if (trackId == 1)
            {
                trans.forward = dir;
            }
            else
            {
                trans.forward = dir * (UnityEngine.Random.Range(0,2) == 1 ? 1 : -1);
            }
            type = EnemyMoveType.Type_Escape;
        }
    }

    /// <summary>
    /// Each callback is cleared after use so a second Recycle of the same object does not repeat
    /// it; the enemy then leaves BulletManager and goes back to the pool.
    /// </summary>
    private void Recycle()
    {
        if (_callback != null)
        {
            _callback(this);
            _callback = null;
        }
        if(this.removeEnemyEvt != null)
        {
            this.removeEnemyEvt(this, this.isSquare);
            this.removeEnemyEvt = null;
        }
        BulletManager.instance.RemoveEnemy(this.gameObject);
        SpawnManager.Instance.PutbackSpawnObject(this.gameObject);
    }

    /// <summary>
    /// Recycle when the death clip has finished, when either track has run off its ground, or when
    /// the enemy is 20 or more units behind the player along the player's facing.
    /// </summary>
    private bool CheckRecycle()
    {
        return (CheckDead() && !enemyAni.isPlaying) || (enemyTrackOut != null && enemyTrackOut.curGround == null) || enemyTrackIn.curGround == null || Vector3.Dot(PlayerControl.Instance.trans.forward, trans.position - PlayerControl.Instance.trans.position) <= -20;
    }

    /// <summary>
    /// Moves toward the lane point on the current track at the player's lane-shift speed, scaled by
    /// the shift curve. The curve input is the squared offset over roadWidth squared: with
    /// roadWidth 3 and offset 1.5 it is 2.25/9 = 0.25. The step is capped so it never passes the
    /// lane.
    /// </summary>
    private void CheckTrack(EnemyTrackInfo trackInfo)
    {
        if (trackInfo.curGround == null)
            return;
        Vector3 center = trackInfo.curGroundNodes[trackInfo.trackPoint.curIndex].position + trackInfo.moveDir * trackInfo.trackPoint.deltaDistance;
        Vector3 targetPos = center + Vector3.Cross(Vector3.up, trackInfo.moveDir).normalized * trackId * trackInfo.curGround.roadWidth;
        Vector3 shiftDir = new Vector3(targetPos.x - trans.position.x, 0, targetPos.z - trans.position.z);

        float shiftSpeed = PlayerControl.Instance.running.shiftSpeed;
        AnimationCurve curve = PlayerControl.Instance.running.shiftCurve;

        Vector3 shiftDelta = shiftDir.normalized * shiftSpeed * Time.deltaTime * curve.Evaluate(shiftDir.sqrMagnitude / (trackInfo.curGround.roadWidth * trackInfo.curGround.roadWidth));
        if (shiftDelta.sqrMagnitude > shiftDir.sqrMagnitude)
        {
            shiftDelta = shiftDir;
        }
        trans.position += shiftDelta;
    }

    /// <summary>
    /// Applies one player hit when the enemy can be shot. Inactive tutorial enemies ignore it.
    /// Damage is the attack times a 0.9-1.1 spread truncated to int, then doubled on a crit: attack
    /// 7 with 1.05 gives 7, or 14 on a crit. At least 1 is always dealt.
    /// </summary>
    public override void OnHurt()
    {
        if (CanShoot())
        {
            if(isTutorial && !canUseTutorial) return;
            bool crit = Random.Range(0f, 1f) < PlayerControl.Instance.equipProperty.critAdd;
            float attackAdd = openAttackRandom ? Random.Range(0.9f, 1.1f) : 1;
            int attack = (int)(PlayerControl.Instance.equipProperty.attack * attackAdd) * (crit ? 2 : 1);
            if (attack == 0) attack = 1;
            blood.hurtBlood(attack);
            // Surviving hits play the hurt clip for the current state; the ground hurt clip also
            // pauses the Enter walk.
            if ((curHP -= attack) > 0)
            {
                if (type == EnemyMoveType.Type_CurveMove)
                {
                    AnimationExpend.PlayAnimation(umbrellaAni, Ani_State_FlyHurt, false, false);
                    AnimationExpend.PlayAnimation(enemyAni, Ani_State_FlyHurt, false, false);
                }
                else
                {
                    AnimationExpend.PlayAnimation(enemyAni, Ani_State_GroundHurt, false, false);
                }

                if (MusicManager.instance) MusicManager.instance.PlayShootEnemy();
            }
            else
            {
                OnDead();
            }

            // Screen position is 5 units above the enemy, converted with the main camera.
            if (GameRunUI.instance)
            {
                if (crit) GameRunUI.instance.m_tipsUI.ShowNumberFlyingCrit(-attack, Camera.main.WorldToScreenPoint(transform.position + Vector3.up * 5));
                else GameRunUI.instance.m_tipsUI.ShowNumberEnemy(-attack, Camera.main.WorldToScreenPoint(transform.position + Vector3.up * 5));
            }
        }
    }

    /// <summary>
    /// Kills the enemy at most once, since CanShoot fails once the type is Dead. It faces the enemy
    /// against its track so deadDir points along it. It also drops coins, counts toward the level
    /// target and advances the tutorial.
    /// </summary>
    public void OnDead()
    {
        if (CanShoot())
        {
            curHP = 0;
            umbrellaAni.gameObject.SetActive(false);
            AnimationExpend.PlayAnimation(enemyAni, Ani_State_Dead, false, false);
            if (type == EnemyMoveType.Type_Run)
            {
                trans.forward = -GetDirectionLerp(enemyTrackIn);
            }
            else
            {
                trans.forward = -GetDirectionLerp(enemyTrackOut == null ? enemyTrackIn : enemyTrackOut);
            }
            // Type is set to Dead once the facing is taken from the state, so CanShoot fails for any further hits.
            type = EnemyMoveType.Type_Dead;

            deadDir = -trans.forward;

            // Random.Range with ints excludes the top, so the + 1 makes maxCount reachable: min 2
            // and max 4 gives 2, 3 or 4 coins.
            int count = Random.Range(curLostCoin.minCount, curLostCoin.maxCount + 1);
            for (int i = 0; i < count; i++)
            {
                GameObject go = SpawnManager.Instance.GetSpawnObject(SpawnType.收集物, 1);
                go.transform.rotation = Quaternion.identity;
                go.transform.position = trans.position + Vector3.up;
                go.SetActive(true);

                PickupSpawn pickupSpawn = go.GetComponent<PickupSpawn>();
                pickupSpawn.Init(true);
                pickupSpawn.coinFlyEffect.ShowCoinEffect(trans.position + Vector3.up);
            }
            if (LevelModelManager.Instance.CompareEnemyTarget(enemyId))
            {
                LevelModelManager.Instance.AddLevelTargetProgress(1f);
            }
            // Removing this enemy either resumes the player's run when no tutorial enemies remain
            // or shows the tutorial for the next one.
            if( isTutorial && canUseTutorial)
            {
                EnemyManager.instance.enemyTutorialList.Remove(this);
                EnemyManager.instance.HideTutorial();
                
                if(EnemyManager.instance.CheckTutorialEnemyEmpty())
                {
                   PlayerControl.Instance.RestRun();
                }
                else
                {
                   EnemyManager.instance.ShowTutorial();
                }
                if(EnemyManager.instance.CheckTutorialEnd())
                {
                    TutorialManager.instance.IsEnemyTutorial = false;
                    LevelModelManager.Instance.isEnemyTutorial = false;
                }
            }
            blood.gameObject.SetActive(false);
            if (MusicManager.instance) MusicManager.instance.PlayShootFly();

            if(showDelay)
            {
                Recycle();
            }
        }
    }

    /// <summary>
    /// Restores the looping clip for the current state once a one-shot clip such as hurt or attack
    /// has finished; Dead, Throw and Escape get no loop.
    /// </summary>
    private void CheckAnimationState()
    {
        if (!enemyAni.isPlaying)
        {
            if (type == EnemyMoveType.Type_CurveMove)
            {
                AnimationExpend.PlayAnimation(umbrellaAni, Ani_State_Fly, true, false);
                AnimationExpend.PlayAnimation(enemyAni, Ani_State_Fly, true, false);
            }
            else if (type == EnemyMoveType.Type_Fall)
            {
                AnimationExpend.PlayAnimation(enemyAni, Ani_State_Fall, true, false);
            }
            else if (type == EnemyMoveType.Type_Enter ||type == EnemyMoveType.Type_Run || type == EnemyMoveType.Type_Line )
            {
                AnimationExpend.PlayAnimation(enemyAni, Ani_State_Run, true, false);
            }
        }
    }

    public override bool CheckDead()
    {
        return type == EnemyMoveType.Type_Dead;
    }

    /// <summary>
    /// Neither hidden delayed spawns nor dead enemies can be hit.
    /// </summary>
    public override bool CanShoot()
    {
        return !showDelay && !CheckDead();
    }
    /// <summary>
    /// 碰撞胡萝卜者死亡
    /// </summary>
    /// <param name="collider"></param>
    void OnTriggerEnter(Collider collider)
    {
        if( (collider.name.Equals("Player") || collider.name.Equals("Cat"))
            && collider.CompareTag("Player") )
        {
            if (!CheckDead())
            {
                GameEventDispatcher.dispatcherEvent(this, new CharacterGetObstacleEvent(this, PlayerControl.Instance, 0,this.trackId));
                Recycle();
            }
        }
    }

    /// <summary>
    /// Maps the pass type to a swipe direction; None maps to SwipeDir.None.
    /// </summary>
    public SwipeDir GetNpcPassDir()
    {
        if (npcPassType == NPCPassType.Up)
        {
            return SwipeDir.Up;
        }
        else if (npcPassType == NPCPassType.Left)
        {
            return SwipeDir.Left;
        }
        else if (npcPassType == NPCPassType.Right)
        {
            return SwipeDir.Right;
        }
        return SwipeDir.None;
    }
}
