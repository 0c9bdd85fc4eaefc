/*
 * Drives a pooled treasure-box enemy through a state machine held in type. It either flies in
 * along a Bezier curve under an umbrella or starts falling at once. After the fall it takes one of
 * two paths: it slides to a lateral target and is recycled, or it enters along the road and then
 * runs. Positions come from two EnemyTrackInfo cursors that are advanced every frame by the
 * player's travelled distance, so the box keeps pace with the player. Callers must place the
 * transform, call Init, optionally SetStillState, and SetEnemyControlPos before LateUpdate runs,
 * because CheckRecycle dereferences enemyTrackIn.
 */
using UnityEngine;

public class TresureBoxEnemy : EnemyBase
{
    public enum EnemyMoveType
    {
        Type_None,
        Type_CurveMove,
        Type_Fall,
        Type_Enter,
        Type_Run,
        Type_Dead,
        Type_Line,
        Type_Escape,
    }
    /// <summary>
    /// The current phase; LateUpdate branches on it each frame. The value Type_None disables gizmo
    /// drawing.
    /// </summary>
    private EnemyMoveType type;
    private BezierUtil curCurve;
    public GameObject boxFly;
    public GameObject boxRun;
    public GameObject umbrella;
    public float gravity;

    private float enterSpeed;
    private float runSpeed;

    public EnemyLostCoin[] lostCoin;
    private EnemyLostCoin curLostCoin;

    private float curTime;
    private Transform trans;
    private float startSpeed;
    private int trackId;
    /// <summary>
    /// Both cursors start on the same ground in SetEnemyControlPos. The Out cursor places the box
    /// during the curve, Line and Enter phases. The In cursor carries it while running and is the
    /// cursor measured against the player for the still state.
    /// </summary>
    public EnemyTrackInfo enemyTrackIn;
    public EnemyTrackInfo enemyTrackOut;
    private EnemyControl.EnemyDirType dirType;

    // 横向偏移
    private float shiftTarget;

    // 当前横向偏移
    private float shift;

    private float disTarget;

    /// <summary>
    /// initPos is the curve origin and moves with the road; prePos eases toward it so the curve
    /// does not jump when the road moves.
    /// </summary>
    private Vector3 initPos, prePos;

    private int curHP;
    private float totalShift;

    private float stillDis, stillTime, stillSpeed;
    private bool isStillState;
    private float stillMoveDis;
    private bool isStillFront;
    private float curStillTime;

    private EnemyControl.RemoveEnemyEvent removeEnemyEvt;
    private bool isSquare;

    private Animation boxFlyAni;

    private float curDistance, totalDistance;
    private float curHeight, totalHeight;
    public bool lookPlayer = true;
    /// <summary>
    /// 逃跑的速度
    /// </summary>
    public float escapeSpeed = 30;
	/// <summary>
	/// Ensures a BezierUtil exists even when the prefab lacks one, since Init and LateUpdate call
	/// it without a null check.
	/// </summary>
	private void Awake()
	{
        trans = transform;
        curCurve = GetComponent<BezierUtil>();
        if (curCurve == null)
            curCurve = gameObject.AddComponent<BezierUtil>();
        boxFlyAni = boxFly.GetComponent<Animation>();
	}

    void OnDrawGizmosSelected()
    {
        if (gameObject.activeSelf && type != EnemyMoveType.Type_None)
        {
            curCurve.OnDrawGizmosSelectedInPlayingMode(initPos, Quaternion.LookRotation(transform.forward));
        }
    }

    /// <summary>
    /// Reads transform.position as the curve origin, so the spawner must place the object first.
    /// Init also clears the still state, so SetStillState has to come after it.
    /// </summary>
    public void Init(BezierData curveData, float enterSpeed, float runSpeed,
        int trackId, EnemyControl.EnemyDirType dirType, float shiftTarget, float disTarget,
        float shift, float height, float distance, int level, int HP, bool lookPlayer)
    {
        this.shiftTarget = shiftTarget;
        this.disTarget = disTarget;
        this.shift = shift;

        totalHeight = height;
        totalDistance = distance;

        this.lookPlayer = lookPlayer;

        // The total lateral travel in the Line phase. Example: shift 2 and shiftTarget 0.5 give
        // 1.5, so the offset runs from 2 down to 0.5.
        totalShift = shift - shiftTarget;

        initPos = transform.position;
        prePos = initPos;

        if (curveData != null)
        {
            curveData.TransformBezierUtil(curCurve);
            curCurve.OnFinished(OnFinished);
            type = EnemyMoveType.Type_CurveMove;
            // Starts the box on the curve's first point, rotated into the object's frame and
            // offset from the origin.
            transform.position = trans.rotation * curCurve.GetPointAtDistance(0) + initPos;
            boxFly.SetActive(true);
            boxRun.SetActive(false);
            umbrella.SetActive(true);
        }
        else
        {
            type = EnemyMoveType.Type_Fall;
            startSpeed = 0;
            curHeight = 0;
            boxFly.SetActive(false);
            boxRun.SetActive(true);
            Animation boxRunAni = boxRun.GetComponentInChildren<Animation>();
            AnimationExpend.PlayAnimation(boxRunAni, boxRunAni.clip.name, true, false);
            umbrella.SetActive(false);
        }
        
        this.enterSpeed = enterSpeed;
        this.runSpeed = runSpeed;
        this.trackId = trackId;
        this.dirType = dirType;
        curTime = 0;
        curHP = HP;
        isFirstShoot = false;
        isSkillShoot = false;
        if (MusicManager.instance)
            MusicManager.instance.PlayEnemyEnterByIndex(0);
        // A null result means no coins drop on hits.
        curLostCoin = InitEnemyLostCoin(level);
        isStillState = false;
    }

    /// <summary>
    /// Makes the box stop at stillDis from the player once it reaches the Run phase, hold there for
    /// stillTime, and report its removal through evt. isSquare is passed back to evt on recycle.
    /// </summary>
    public void SetStillState(float stillDis, float stillSpeed, float stillTime, bool isSquare, EnemyControl.RemoveEnemyEvent evt)
    {
        isStillState = true;
        this.stillDis = stillDis;
        this.stillSpeed = stillSpeed;
        this.stillTime = stillTime;
        this.isSquare = isSquare;
        removeEnemyEvt = evt; 
    }

    /// <summary>
    /// Returns null when no entry matches the level; OnHurt then drops no coins.
    /// </summary>
    private EnemyLostCoin InitEnemyLostCoin(int level)
    {
        for (int i = 0; i < lostCoin.Length; i++)
        {
            if (lostCoin[i].level == level)
            {
                return lostCoin[i];
            }
        }
        return null;
    }


    /// <summary>
    /// Both cursors receive the same ground and use the nodes of its first track. They differ only
    /// in index and offset.
    /// </summary>
    public void SetEnemyControlPos(TrackIndexAndOffset trackPointIn, TrackIndexAndOffset trackPointOut, Ground ground)
    {
        enemyTrackIn = new EnemyTrackInfo();
        enemyTrackIn.trackPoint.curIndex = trackPointIn.curIndex;
        enemyTrackIn.trackPoint.deltaDistance = trackPointIn.deltaDistance;
        enemyTrackIn.curGround = ground;
        enemyTrackIn.curGroundNodes = ground.trackNodes[0].nodes;

        enemyTrackOut = new EnemyTrackInfo();
        enemyTrackOut.trackPoint.curIndex = trackPointOut.curIndex;
        enemyTrackOut.trackPoint.deltaDistance = trackPointOut.deltaDistance;
        enemyTrackOut.curGround = ground;
        enemyTrackOut.curGroundNodes = ground.trackNodes[0].nodes;

        RefreshGroundNode(enemyTrackIn);
        RefreshGroundNode(enemyTrackOut);
    }

    // 贝塞尔曲线结束
    private void OnFinished(BezierUtil bezier)
    {
        type = EnemyMoveType.Type_Fall;
        startSpeed = 0;
        curHeight = 0;
        boxFly.SetActive(false);
        boxRun.SetActive(true);
        Animation boxRunAni = boxRun.GetComponentInChildren<Animation>();
        AnimationExpend.PlayAnimation(boxRunAni, boxRunAni.clip.name, true, false);
        umbrella.SetActive(false);
    }

    /// <summary>
    /// Resets the phase so a pooled, inactive instance draws no gizmo and starts clean on reuse.
    /// </summary>
    void OnDisable()
    {
        type = EnemyMoveType.Type_None;
    }

    void LateUpdate()
    {
        // The recycle check runs before the game-state check, so dead or left-behind boxes are
        // removed even while the game is not running.
        if (CheckRecycle())
        {
            Recycle();
            return;
        }

        if (Master.GameState == GameState.Running)
        {
            if (type == EnemyMoveType.Type_CurveMove)
            {
                // Elapsed seconds are passed as the curve distance. The origin is carried forward
                // by the player's travelled distance, and prePos follows it at a rate of 10 ×
                // deltaTime.
                curTime += Time.deltaTime;
                Vector3 pos = curCurve.GetPointAtDistance(curTime);
                initPos += MoveForward(enemyTrackOut, PlayerControl.Instance.running.GetDeltaDistance());
                prePos = Vector3.Lerp(prePos, initPos, Time.deltaTime * 10);
                trans.forward = GetDirectionLerp(enemyTrackOut) * (dirType == EnemyControl.EnemyDirType.与主角反向 ? -1 : 1);
                trans.position = trans.rotation * pos + prePos;
                // The In cursor is advanced here too, so it stays level with the Out cursor while
                // the box flies.
                MoveForward(enemyTrackIn, PlayerControl.Instance.running.GetDeltaDistance());
            }
            else if (type == EnemyMoveType.Type_Fall)
            {
                // Constant-acceleration step: s = v·dt + g·dt²/2, then v += g·dt. The box only
                // lands if gravity makes curHeight grow to totalHeight.
                float distance = startSpeed * Time.deltaTime + gravity * Mathf.Pow(Time.deltaTime, 2) / 2;
                startSpeed += gravity * Time.deltaTime;
                curHeight += distance;
                if (curHeight >= totalHeight)
                {
                    // Moves only the part of this step that was still needed. Example: totalHeight
                    // 10, curHeight 9 and a step of 2 give curHeight 11, and the box moves down 2
                    // + 10 - 11 = 1.
                    trans.position += Vector3.down * (distance + totalHeight - curHeight);
                    curDistance = 0;
                    // A nonzero lateral target sends the box to Line, which ends in recycling.
                    // Otherwise it enters and runs.
                    if (shiftTarget != 0)
                        type = EnemyMoveType.Type_Line;
                    else
                        type = EnemyMoveType.Type_Enter;
                }
                else
                {
                    trans.position += Vector3.down * distance;
                }
            }
            else if (type == EnemyMoveType.Type_Line)
            {
                // fromPercent and percent are fractions of disTarget, so each frame moves
                // totalDistance * (progress this frame) along the track.
                float fromPercent = curDistance / disTarget;
                curDistance += enterSpeed * Time.deltaTime; 
                // At the end of the Line phase the box is recycled directly rather than switching
                // to Run.
                if (curDistance >= disTarget)
                {
                    curDistance = disTarget;
                    Recycle();
                    return;
                }

                float percent = curDistance / disTarget - fromPercent;

                MoveForward(enemyTrackOut, PlayerControl.Instance.running.GetDeltaDistance());
                // A positive totalDistance moves the box back toward the player by its share for
                // this frame; a negative one moves it forward.
                if (totalDistance > 0)
                    MoveBack(enemyTrackOut, totalDistance * percent);
                else
                    MoveForward(enemyTrackOut, -totalDistance * percent);
                // The lateral offset is the lane (roadWidth × trackId) plus shift minus totalShift
                // × progress. Example: shift 2, totalShift 1.5, halfway gives 1.25.
                trans.position = enemyTrackOut.start + enemyTrackOut.moveDir * enemyTrackOut.trackPoint.deltaDistance
                    + Quaternion.LookRotation(GetDirectionLerp(enemyTrackOut)) * Vector3.right * (enemyTrackOut.curGround.roadWidth * trackId + shift - totalShift * curDistance / disTarget);
                if (lookPlayer)
                {
                    trans.forward = -GetDirectionLerp(enemyTrackOut);
                }
                else
                {
                    // Without lookPlayer, the box faces the target lane point on the In cursor.
                    Vector3 pointIn = enemyTrackIn.start + enemyTrackIn.moveDir * enemyTrackIn.trackPoint.deltaDistance
                    + Quaternion.LookRotation(GetDirectionLerp(enemyTrackIn)) * Vector3.right * (enemyTrackIn.curGround.roadWidth * trackId + shiftTarget);
                    trans.forward = (pointIn - trans.position).normalized;
                }
            }
            else if (type == EnemyMoveType.Type_Enter)
            {
                // Both percents count down from 1 to 0, so fromPercent - percent is this frame's
                // share of the lateral shift. A totalDistance of zero makes both 0 and sends the
                // box to Run on the first frame.
                float fromPercent = Mathf.Abs(totalDistance) > 0 ? 1 - curDistance / Mathf.Abs(totalDistance) : 0; 
                
                float curForwardDis = enterSpeed * Time.deltaTime;
                curDistance += curForwardDis;
                if (curDistance >= Mathf.Abs(totalDistance))
                {
                    // Trims the last step so the total travel equals |totalDistance| exactly.
                    // Example: limit 10, curDistance 9, step 3 gives curDistance 12 and a trimmed
                    // step of 3 - 2 = 1.
                    curForwardDis -= curDistance - Mathf.Abs(totalDistance);
                    curDistance = Mathf.Abs(totalDistance);
                    type = EnemyMoveType.Type_Run;
                }

                float percent = Mathf.Abs(totalDistance) > 0 ? 1 - curDistance / Mathf.Abs(totalDistance) : 0;

                // Both cursors move by the same player distance, so they stay level with each
                // other and with the player.
                float deltaDis = PlayerControl.Instance.running.GetDeltaDistance();
                MoveForward(enemyTrackIn, deltaDis);
                trans.position += MoveForward(enemyTrackOut, deltaDis);
                trans.position += totalDistance > 0 ? -MoveBack(enemyTrackOut, curForwardDis) : MoveForward(enemyTrackOut, curForwardDis);
                // The lateral share is measured against the reversed track direction, so shift
                // moves toward the opposite side of the Line phase's right vector.
                trans.position += Quaternion.LookRotation( - GetDirectionLerp(enemyTrackOut)) * Vector3.right * shift * (fromPercent - percent);

                // A box that has no entry speed but does have a lateral shift simply turns to face
                // the player.
                if (enterSpeed == 0f && shift != 0)
                    trans.LookAt(PlayerControl.Instance.trans);
                else
                {
                    if (lookPlayer)
                        trans.forward = GetDirectionLerp(enemyTrackOut) * (dirType == EnemyControl.EnemyDirType.与主角反向 ? -1 : 1);
                    else
                    {
                        Vector3 pointIn = enemyTrackIn.start + enemyTrackIn.moveDir * enemyTrackIn.trackPoint.deltaDistance
                       + Quaternion.LookRotation(GetDirectionLerp(enemyTrackIn)) * Vector3.right * enemyTrackIn.curGround.roadWidth * trackId;
                        // Once the lane point is no longer ahead in the direction of entry, the
                        // box faces along the track instead of turning toward a point it has
                        // passed.
                        if (Vector3.Dot(GetDirectionLerp(enemyTrackIn) * (totalDistance < 0 ? -1 : 1),
                            pointIn - trans.position) > 0)
                        {
                            trans.forward = GetDirectionLerp(enemyTrackIn) * (dirType == EnemyControl.EnemyDirType.与主角反向 ? -1 : 1);
                        }
                        else
                        {
                            trans.forward = (pointIn - trans.position).normalized;
                        }
                    }
                }

                if (isStillState && type == EnemyMoveType.Type_Run)
                {
                    // The signed gap ahead of the player minus the wanted gap. Example: 30 ahead
                    // with stillDis 20 gives 10, isStillFront true, so the box moves back 10. Only
                    // the magnitude is kept as the remaining travel.
                    stillMoveDis = enemyTrackIn - PlayerControl.Instance.playerTrackInfo - stillDis;
                    isStillFront = stillMoveDis > 0;
                    if (stillMoveDis < 0)
                        stillMoveDis = -stillMoveDis;
                    curStillTime = 0;
                }
            }
            else if (type == EnemyMoveType.Type_Run)
            {
                if (isStillState)
                {
                    if (stillMoveDis > 0)
                    {
                        // The step is min(stillSpeed × dt, remaining), so the box never overshoots
                        // the wanted gap.
                        float moveDis = stillMoveDis - stillSpeed * Time.deltaTime >= 0 ? stillSpeed * Time.deltaTime : stillMoveDis;
                        stillMoveDis -= stillSpeed * Time.deltaTime;
                        if (isStillFront)
                            trans.position -= MoveBack(enemyTrackIn, moveDis);
                        else
                            trans.position += MoveForward(enemyTrackIn, moveDis);
                    }
                    else
                    {
                        // After reaching the gap, the box waits stillTime seconds before normal
                        // running resumes.
                        if (curStillTime < stillTime)
                            curStillTime += Time.deltaTime;
                        else
                            isStillState = false;
                    }
                    // The player's distance is added on top of the approach step, so the box holds
                    // its position relative to the player. The return skips normal running.
                    trans.position += MoveForward(enemyTrackIn, PlayerControl.Instance.running.GetDeltaDistance());
                    trans.forward = GetDirectionLerp(enemyTrackIn) * (dirType == EnemyControl.EnemyDirType.与主角反向 ? -1 : 1);
                    return;
                }

                // The facing mode and the sign of runSpeed together choose the direction. For a
                // box facing against the player, a positive runSpeed moves it back along the
                // track. Normal running does not add the player's distance.
                if (dirType == EnemyControl.EnemyDirType.与主角反向)
                {
                    if (runSpeed < 0)
                    {
                        trans.position += MoveForward(enemyTrackIn, -runSpeed * Time.deltaTime);
                    }
                    else
                    {
                        trans.position -= MoveBack(enemyTrackIn, runSpeed * Time.deltaTime);
                    }
                    trans.forward = -GetDirectionLerp(enemyTrackIn);
                }
                else
                {
                    if (runSpeed < 0)
                    {
                        trans.position -= MoveBack(enemyTrackIn, -runSpeed * Time.deltaTime);
                    }
                    else
                    {
                        trans.position += MoveForward(enemyTrackIn, runSpeed * Time.deltaTime);
                    }
                    trans.forward = GetDirectionLerp(enemyTrackIn);
                }
            }
            else if (type == EnemyMoveType.Type_Dead)
            {
            }
            else if (type == EnemyMoveType.Type_Escape)
            {
                // Moves straight along the sideways facing set by SetEscapeState, ignoring the
                // track.
                trans.position += trans.forward * Time.deltaTime * escapeSpeed;
            }
        }
    }

    /// <summary>
    /// Ignored when the box is dead, in the Line phase, or already escaping. trackId -1 turns left,
    /// 1 turns right, and any other lane picks a side at random.
    /// </summary>
    public override void SetEscapeState()
    {
        if (CheckDead())
            return;
        if (type == EnemyMoveType.Type_Line || type == EnemyMoveType.Type_Escape)
            return;
        // The In cursor is used while running; the Out cursor is used in the other phases.
        EnemyTrackInfo trackInfo = type == EnemyMoveType.Type_Run ? enemyTrackIn : enemyTrackOut;
        Vector3 rightDir = Quaternion.LookRotation(GetDirectionLerp(trackInfo)) * Vector3.right;

        if (trackId == -1)
        {
            trans.forward = -rightDir;
        }
        else if (trackId == 1)
        {
            trans.forward = rightDir;
        }
        else
        {
            trans.forward = rightDir * (Random.Range(0, 2) == 1 ? 1 : -1);
        }

        type = EnemyMoveType.Type_Escape;
    }

    /// <summary>
    /// The removal callback fires at most once, because it is cleared after use, even if Recycle
    /// runs again.
    /// </summary>
    void Recycle()
    {
        if (removeEnemyEvt != null)
        {
            removeEnemyEvt(this, isSquare);
            removeEnemyEvt = null;
        }
        BulletManager.instance.RemoveEnemy(gameObject);
        SpawnManager.Instance.PutbackSpawnObject(gameObject);
    }


    // 是否回收敌人
    bool CheckRecycle()
    {
        // The box is recycled in three cases: once the death clip has stopped, when either cursor
        // has lost its ground, or when it is 20 or more units behind the player along the player's
        // forward direction.
        if (CheckDead() && !boxFlyAni.isPlaying)
            return true;
        if (enemyTrackOut != null && enemyTrackOut.curGround == null)
            return true;
        if (enemyTrackIn.curGround == null)
            return true;
        if (Vector3.Dot(PlayerControl.Instance.trans.forward, trans.position - PlayerControl.Instance.trans.position) <= -20)
            return true;
        return false;
    }
    public override void OnHurt()
    {
        if (CheckDead())
            return;

        // Death happens only when the decrement lands exactly on zero. The box turns to face back
        // along its track and plays the fly model's clip, and CheckRecycle waits for that clip to
        // stop.
        if (--curHP == 0)
        {
            if (type == EnemyMoveType.Type_Run)
            {
                trans.forward = -GetDirectionLerp(enemyTrackIn);
            }
            else
            {
                trans.forward = -GetDirectionLerp(enemyTrackOut == null ? enemyTrackIn : enemyTrackOut);
            }
            type = EnemyMoveType.Type_Dead;
            boxFly.SetActive(true);
            boxRun.SetActive(false);
            AnimationExpend.PlayAnimation(boxFlyAni, boxFlyAni.clip.name, false, false);
        }
        else
        {
            if (MusicManager.instance)
                MusicManager.instance.PlayShootEnemy();
        }

        // Coins drop on every hit, including the killing one; maxCount is inclusive because
        // Random.Range with ints excludes its upper bound. A level with no entry drops none.
        int coinCount = curLostCoin == null ? 0 : Random.Range(curLostCoin.minCount, curLostCoin.maxCount + 1);
        for (int i = 0; i < coinCount; i++)
        {
            // Each coin is taken from the pool, placed one unit above the box, initialised and
            // shown with its fly effect.
            GameObject coinGo = SpawnManager.Instance.GetSpawnObject(
                SpawnType.收集物, 1);
            coinGo.transform.rotation = Quaternion.identity;
            coinGo.transform.position = trans.position + Vector3.up;
            coinGo.SetActive(true);
            PickupSpawn ps = coinGo.GetComponent<PickupSpawn>();
            ps.Init(true, null);
            ps.coinFlyEffect.ShowCoinEffect(trans.position + Vector3.up);
        }
    }

    /// <summary>
    /// Death is simply the Dead phase, so SetEscapeState, OnHurt and CheckRecycle all read it from
    /// type.
    /// </summary>
    public override bool CheckDead()
    {
        return type == EnemyMoveType.Type_Dead;
    }

    public override bool CanShoot()
    {
        return true;
    }
}
