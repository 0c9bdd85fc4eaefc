/*
 * Drives a boss that lowers itself onto the track, then repeatedly throws obstacles, and on its
 * last hit waits out a death effect before leaving a reward and returning to the spawn pool. Awake
 * caches the transform and Init resets state and raises the boss. SetEnemyControlPos must also run
 * before the first running frame, because every Update moves the boss along trackInfo by the
 * player's travelled distance. One state field selects falling, throwing or dead, and curTime
 * times the first two.
 */
using UnityEngine;

public class CatBoss : EnemyBase
{
    private const string Animation_Name_Move = "move";
    private const string Animation_Name_Throw = "Throw";
    //播放动画，受到打击
    private const string Animation_Name_Hurt = "Hurt";
    
    private const int State_Fall = 1;
    private const int State_Throw = 2;
    private const int State_Dead = 3;

    public Animation bossAni;
    public Transform start;
    public GameObject hitEffect;
    public GameObject deadEffect;
    public GameObject model;
    //开始下降的高度
    public float startHeight;
    //稳定停止的高度
    public float endHeight;
    //下降的时间
    public float fallTime;
    //Boss 抛出的鱼雷ID
    public int bombID;
    //Boss 抛出的水草Id
    public int bellID;

    private int curState;
    private float curTime;
    private Transform tr;
    private EnemyTrackInfo trackInfo;
    /// <summary>
    /// Throw schedule: each entry's interval is waited out before its id's throw data is used, and
    /// the index wraps so the list repeats.
    /// </summary>
    private BossCallInterval[] attackData;
    private int trackId;
    private int HP;
    private int curAttackIndex;
    private float curEffectTime;
    private float curDeadTime;
    private BossRewardData[] bossReward;
    private void Awake()
    {
        tr = transform;
    }

    public void Init(BossCallInterval[] attackData, int trackId, int HP, BossRewardData[] bossReward)
    {
        this.attackData = attackData;
        this.trackId = trackId;
        this.HP = HP;
        curState = State_Fall;
        curTime = 0;
        // Raising by startHeight and later dropping by startHeight minus endHeight leaves the boss
        // endHeight above where it was placed; e.g. 10 and 2 drop it 8 in total.
        tr.position += Vector3.up * startHeight;
        curAttackIndex = 0;
        model.SetActive(true);
        AnimationExpend.PlayAnimation(bossAni, Animation_Name_Move, true, false);
        hitEffect.SetActive(false);
        deadEffect.SetActive(false);
        this.bossReward = bossReward;
    }

    public void SetEnemyControlPos(TrackIndexAndOffset trackPoint,Ground ground)
    {
        trackInfo = new EnemyTrackInfo();
        trackInfo.trackPoint.curIndex = trackPoint.curIndex;
        trackInfo.trackPoint.deltaDistance = trackPoint.deltaDistance;
        trackInfo.curGround = ground;
        trackInfo.curGroundNodes = ground.trackNodes[0].nodes;
        RefreshGroundNode(trackInfo);
    }

    private void Update()
    {
        if (Master.GameState != GameState.Running) return;
        UpdateEffect();
        if (curState == State_Fall)
        {
            //计算当前坐标的下降高度
            float deltaTime = curTime + Time.deltaTime <= fallTime ? Time.deltaTime : (fallTime - curTime);
            curTime += Time.deltaTime;
            float deltaHeight = (startHeight - endHeight) * deltaTime / fallTime;
            tr.position -= Vector3.up * deltaHeight;
            //判断是否稳定落地
            if (curTime >= fallTime)
            {
                curTime = 0;
                curState = State_Throw;
            }
        }
        else if (curState == State_Throw)
        {
            if (curAttackIndex < attackData.Length)
            {
                // The timer counts until the interval is reached, then the throw happens on the
                // next frame and the timer restarts.
                if (curTime < attackData[curAttackIndex].interval)
                {
                    curTime += Time.deltaTime;
                }
                else
                {
                    AnimationExpend.PlayAnimation(bossAni, Animation_Name_Throw, false, false);
                    //发射物体
                    CommonBossThrowData throwData = BossDataManager.Instance.commonThrowData[attackData[curAttackIndex].id];
                    for (int i = 0; i < throwData.trackData.Length; i++)
                    {
                        CreateObstacle(throwData.trackData[i]);
                    }
                    curTime = 0;
                    curAttackIndex += 1;
                    // Wrapping to zero loops the schedule for as long as the boss lives.
                    if (curAttackIndex >= attackData.Length)
                        curAttackIndex = 0;
                }
            }
        }
        else if(curState == State_Dead)
        {
            // Death waits for the duration PlayEffect returned for the dead effect.
            if(curDeadTime > 0)
            {
                curDeadTime -= Time.deltaTime;
            }
            else
            {
                if(bossReward!=null&&bossReward.Length > 0)
                {
                    GameObject rewardObj = AssetManager.instance.getBossTreasure();
                    // The reward sits at the boss's track point, facing against the travel
                    // direction.
                    rewardObj.transform.position = trackInfo.start + trackInfo.moveDir * trackInfo.trackPoint.deltaDistance;
                    rewardObj.transform.forward = -GetDirectionLerp(trackInfo);
                    rewardObj.SetActive(true);
                    BossTreasure treasure = rewardObj.GetComponent<BossTreasure>();
                    treasure.SetBossReward(bossReward);
                }
                // The boss returns to the pool and the ground type is reset whether or not a
                // reward was made.
                SpawnManager.Instance.PutbackSpawnObject(gameObject);
                GroundManager.instance.groundType = GroundType.Normal;
            }
        }
        // Movement applies in every state, so the boss keeps pace with the player while falling,
        // throwing and dying.
        tr.position += MoveForward(trackInfo, PlayerControl.Instance.running.GetDeltaDistance());
        // When a one-shot Throw or Hurt clip ends, the looping move clip restarts.
        if(!bossAni.isPlaying)
            AnimationExpend.PlayAnimation(bossAni, Animation_Name_Move, true, false);
    }

    private void UpdateEffect()
    {
        // PlayHitEffect sets this timer, and the hit effect hides on the frame it reaches zero or
        // below.
        if(curEffectTime > 0)
        {
            curEffectTime -= Time.deltaTime;
            if (curEffectTime <= 0)
            {
                hitEffect.SetActive(false);
            }
        }
    }

    public void PlayHitEffect()
    {
        curEffectTime = PlayEffect(hitEffect);
    }

    private void CreateObstacle(CommonBossThrowTrackData trackData)
    {
        // Throw type 鱼雷 picks bombID; any other type picks bellID.
        GameObject thrownObj = SpawnManager.Instance.GetSpawnObject(SpawnType.小怪, trackData.throwType == CommonBossThrowType.鱼雷 ? bombID : bellID);
        thrownObj.transform.position = start.position;
        thrownObj.SetActive(true);
        EnemyTrackInfo infoCurrent = new EnemyTrackInfo();
        // The thrown object gets its own EnemyTrackInfo, filled from the boss's track state.
        infoCurrent.Clone(trackInfo);
        EnemyAttackBoss enemy = thrownObj.GetComponent<EnemyAttackBoss>();
        // The data's track type stays unless the throw mode overrides it, or when the player's
        // lane lies outside -1 to 1.
        int tempTrackType = (int)trackData.trackType;
        switch (trackData.throwMode)
        {
            case ThrowMode.随机:
                // Lanes are -1, 0 and 1, the three integers Random.Range(-1, 2) can return.
                tempTrackType = Random.Range(-1, 2);
                break;
            case ThrowMode.与主角同道:
                tempTrackType = PlayerControl.Instance.character.trackId;
                break;
            case ThrowMode.与主角不同道:
                // Picks one of the two lanes the player is not in, with even odds; e.g. player
                // lane -1 gives 0 or 1.
                if (PlayerControl.Instance.character.trackId == -1)
                    tempTrackType = Random.Range(0, 2) == 1 ? 0 : 1;
                else if (PlayerControl.Instance.character.trackId == 0)
                    tempTrackType = Random.Range(0, 2) == 1 ? -1 : 1;
                else if (PlayerControl.Instance.character.trackId == 1)
                    tempTrackType = Random.Range(0, 2) == 1 ? 0 : -1;
                break;
        }
        Vector3 endPoint = GetThrowEndPoint(trackData, infoCurrent, tempTrackType);
        enemy.Init(this, infoCurrent, trackData.runSpeed, trackData.startSpeed, trackData.duration, tempTrackType, endPoint);
    }

    private Vector3 GetThrowEndPoint(CommonBossThrowTrackData data, EnemyTrackInfo info,int trackType)
    {
        // After the fall, lowering by endHeight gives the height the boss was placed at.
        Vector3 endPoint = transform.position - Vector3.up * endHeight;
        // A positive distance puts the end point ahead along the track, a negative one behind by
        // its magnitude.
        if (data.distance > 0)
            endPoint += MoveForward(info, data.distance);
        else
            endPoint -= MoveBack(info, -data.distance);
        // Shifts along the track's right by road widths between target and boss lanes; e.g. boss
        // lane 0, target 1, width 2 gives 2 units.
        endPoint += Quaternion.LookRotation(info.moveDir) * Vector3.right * info.curGround.roadWidth * (trackType - trackId);
        return endPoint;
    }

    public override void OnHurt()
    {
        // Hits count only while HP is positive, so later hits are ignored; e.g. HP 3 plays Hurt
        // twice and dies on the third.
        if(HP > 0)
        {
            if((--HP) == 0)
            {
                curState = State_Dead;
                model.SetActive(false);
                curDeadTime = PlayEffect(deadEffect);
                // The boss's death adds 2 to the Boss level target progress.
                LevelModelManager.Instance.AddTargetProgress(LevelType.Boss, 2);
            }
            else
            {
                AnimationExpend.PlayAnimation(bossAni, Animation_Name_Hurt, false,false);
                PlayHitEffect();
                if (MusicManager.instance) MusicManager.instance.PlayShootEnemy();
            }
        }
    }

    public override bool CheckDead()
    {
        // OnHurt never takes HP below zero, so this is true after the final hit or if Init was
        // given 0.
        return HP <= 0;
    }
}
