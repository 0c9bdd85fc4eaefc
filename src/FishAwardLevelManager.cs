/*
 * Runs a timed bonus stage as a cycle of FishAwardState values: 检测 waits for a trigger, 进入逃离
 * clears fish, 生成 plays the stage, and 离开逃离 returns to 检测. StartAward (or UpdateCheckAward) enters
 * 进入逃离 and sends fish away. While the game is running, Update lets UpdateLeave load either a fish
 * layout (奖励关, 奖励关2) or a chasing shark (追赶关) once inLeaveTime passes. UpdateCheckEnd then counts
 * awardCurrTime up to awardTotalTime. A caught shark instead waits on a continue prompt answered
 * through OnGameContinue. The editor region builds, saves and loads layouts as XML files under
 * pathStr.
 */
using HowinInspector;
using UnityEngine;

public class FishAwardLevelManager : MonoBehaviour
{
    public static FishAwardLevelManager instance;

    /// <summary>
    /// In a shark chase, 0 means the catch at catchTime has not been handled yet. In run-from-game
    /// mode it counts seconds after the catch toward testTime; otherwise it is set to 1 as a
    /// one-shot flag. LoadShark and OnGameContinue reset it to 0.
    /// </summary>
    float curTestTime = 0f;

    #region 确定触发时间点及参数选择、触发每个鱼关卡

    [HowinInspectorTag("触发")]
    [HowinInspectorLabel("奖励关卡金币最低值")]
    public float awardGold;


    /// <summary>
    /// Trigger time limits, picked by awardCount clamped to the last entry; e.g. {30, 60} with
    /// awardCount 5 uses 60.
    /// </summary>
    public float[] awardTime;
    FishAwardState state
    {
        get { return _state; }
        // Every transition is logged as old --> new before it is stored.
        set
        {
            HowinLog.Log(_state, "-->", value);
            _state = value;
            
            
        }
    }
    FishAwardState _state = FishAwardState.空;
    
    /// <summary>
    /// 这个时间需要算奖励关的总时间再加上15s
    /// </summary>
    float testTime = 5f;
    
    /// <summary>
    /// 除掉屏幕内其他鱼距离，特殊情况为-1
    /// </summary>
    [HowinInspectorLabel("清理鱼的距离")]
    public float delFishDistance = 140f;

    /// <summary>
    /// Registers the singleton and the continue listener; OnDestroy removes the listener under the
    /// same key.
    /// </summary>
    private void Awake()
    {
        instance = this;
        GameEventDispatcher.addListener("GameContinueFish", OnGameContinue);
    }

    public void OnDestroy()
    {
        GameEventDispatcher.removeListener("GameContinueFish", OnGameContinue);
    }

    /// <summary>
    /// Answers the prompt shown by UpdateCheckEnd. Continuing a chase rewinds awardCurrTime and the
    /// spline to restoreTime and clears curTestTime, so the catch can trigger again. Quitting sets
    /// isRecycle, so the stage runs out its time and ends.
    /// </summary>
    private void OnGameContinue(object sender, GameEvent evt)
    {
        GameContinueFish ge = evt as GameContinueFish;
        if (ge.isContinue) //点击继续
        {
            //解决鲨鱼复活问题
            if (rewardType == FishRewardType.追赶关)
            {
                PlayerControl.Instance.StopRun();
                curTestTime = 0;
                awardCurrTime = curAwardShark.restoreTime;
                splineControl.RestoreTime(curAwardShark.restoreTime);
            }
        }
        else
        {
            //退出游戏
            if (rewardType == FishRewardType.追赶关)
            {
                isRecycle = true;
            }
        }
        ShotManager.instance.isWaitPay = false;
    }


    /// <summary>
    /// Enters 检测 so that StartAward is accepted.
    /// </summary>
    void Start()
    {
        ResetCheckAward();
    }


    /// <summary>
    /// Seconds spent in 检测, and the number of stages triggered; awardCount only grows, which is why
    /// the awardTime index is clamped.
    /// </summary>
    float checkTimeCurr = 0f;
    int awardCount = 0;
    
    [HowinInspectorTag("逃离")]
    [HowinInspectorLabel("失败距离")]
    public float loseDistance = 0f;
    [HowinInspectorLabel("进入逃离时间")]
    public float inLeaveTime = 0f;
    [HowinInspectorLabel("离开逃离时间")]
    public float outLeaveTime = 0f;

    /// <summary>
    /// One timer shared by both leave phases, zeroed on each transition.
    /// </summary>
    float leaveTimeCurr = 0f;
    
    void Update()
    {
        // Nothing advances unless the game is Running, so every stage timer pauses with the game.
        if (Master.GameState != GameState.Running) return;
        float dt = Time.deltaTime;
        // UpdateLeave runs first, so a stage that enters 生成 this frame spawns and counts time in
        // the same frame.
        UpdateLeave(dt);

        if (rewardType == FishRewardType.奖励关)
        {
            UpdateAwardData(dt);
        }
        else if (rewardType == FishRewardType.追赶关)
        {
            UpdateShark(dt);
        }
        if (rewardType == FishRewardType.奖励关2)
        {
            UpdateAwardData(dt);
        }
        UpdateCheckEnd(dt);
    }

    public bool isAward()
    {
        return state == FishAwardState.生成;
    }
    
    /// <summary>
    /// In 检测, the stage triggers once the timer passes the current awardTime entry or the CULL
    /// value drops below awardGold; the setup then matches StartAward, with the type coming from
    /// InitRewardType.
    /// </summary>
    void UpdateCheckAward(float dt)
    {
        if (state != FishAwardState.检测) return;
        //检测
        checkTimeCurr += dt;
        if (checkTimeCurr > awardTime[Mathf.Clamp(awardCount, 0, awardTime.Length - 1)])
        {
            state = FishAwardState.进入逃离;
        }
        else if (GameDataManager.getVali(G_DataType.CULL) < awardGold)
        {
            state = FishAwardState.进入逃离;
        }
        if(state == FishAwardState.进入逃离)
        {
            awardCount++;
            checkTimeCurr = 0f;
            leaveTimeCurr = 0f;
            InitRewardType();
            float dis = rewardType == FishRewardType.追赶关 ? -1 : delFishDistance;
            FishGameManager.instance.AllFishLeave(PlayerControl.Instance.trans.position, dis);
            PlayerControl.Instance.StopRun();
        }
    }
    
    /// <summary>
    /// Gate checked by StartAward; OnEnable sets it back to true.
    /// </summary>
    public bool CanUseProp
    {
        get { return canUseProp; }
        set { canUseProp = value; }
    }

    private bool canUseProp = true;
    
    /// <summary>
    /// Returns false, changing nothing, outside 检测, while props are blocked, or when ShootFishStop
    /// returns true. Otherwise it zeroes both timers, enters 进入逃离, sends fish away and stops the
    /// player; UpdateLeave then finishes the start.
    /// </summary>
    public bool StartAward(FishRewardType type)
    {
        if (state != FishAwardState.检测 || !canUseProp) return false;
        
        if (PlayerControl.Instance.shipsContrl.ShootFishStop()) return false;
        
        rewardType = type;
        //检测
        awardCount++;
        checkTimeCurr = 0f;
        leaveTimeCurr = 0f;
        state = FishAwardState.进入逃离;
        float dis = rewardType == FishRewardType.追赶关 ? -1 : delFishDistance;
        FishGameManager.instance.AllFishLeave(PlayerControl.Instance.trans.position, dis);
        PlayerControl.Instance.StopRun();
        return true;
    }
    
    public void OnEnable()
    {
        CanUseProp = true;
    }

    /// <summary>
    /// True in every phase except 检测, including the two leave phases; IsAwardState gives the same
    /// answer.
    /// </summary>
    public bool CheckAward()
    {
        return state != FishAwardState.检测;
    }
    
    
    public void InitRewardType()
    {
    }

    
    public bool IsRewardShark()
    {
        return rewardType == FishRewardType.追赶关 && state == FishAwardState.生成;
    }

    /// <summary>
    /// False while a shark chase is live. LoadData, the testTime wait and quitting set it to true.
    /// UpdateCheckEnd ends the stage only once it is true.
    /// </summary>
    bool isRecycle;

    /// <summary>
    /// Compares the argument with the field; UpdateCheckEnd passes false to detect a live, uncaught
    /// chase.
    /// </summary>
    public bool IsRewardSharkRestore(bool isRecycle)
    {
        return IsRewardShark() && this.isRecycle == isRecycle;
    }
    

    /// <summary>
    /// Checks the type only, so it stays true after a 奖励关2 stage until another type is chosen.
    /// </summary>
    public bool IsRewardProb2()
    {
        return rewardType == FishRewardType.奖励关2;
    }
    
    /// <summary>
    /// awardCount and leaveTimeCurr are left unchanged.
    /// </summary>
    void ResetCheckAward()
    {
        state = FishAwardState.检测;
        checkTimeCurr = 0f;
    }

    public bool IsAwardState()
    {
        return state != FishAwardState.检测;
    }

    void UpdateLeave(float dt)
    {
        if (state == FishAwardState.进入逃离 || state == FishAwardState.离开逃离)
        {
            leaveTimeCurr += dt;
            if (state == FishAwardState.进入逃离)
            {
                // State moves to 生成 before loading, so the spawn and end checks later in Update
                // run this frame. Loading sets awardTotalTime, which the UI then shows.
                if (leaveTimeCurr >= inLeaveTime)
                {
                    leaveTimeCurr = 0f;
                    state = FishAwardState.生成;
                    if (rewardType == FishRewardType.奖励关)
                    {
                        LoadData(probList);
                    }
                    else if (rewardType == FishRewardType.追赶关)
                    {
                        LoadShark();
                    }
                    else if (rewardType == FishRewardType.奖励关2)
                    {
                        LoadData(prob2List);
                    }
                    if (GameRunUI.instance)
                    {
                        GameRunUI.instance.m_fishUI.game_fishCrazyStart();
                        GameRunUI.instance.m_propUI.m_propTips.RefreshTime(awardTotalTime);
                    }
                }
            }
            else if (state == FishAwardState.离开逃离)
            {
                // Back to 检测 after outLeaveTime. Destroying every child removes the layout fish
                // that AddFish parented here.
                if (leaveTimeCurr >= outLeaveTime)
                {
                    leaveTimeCurr = 0f;
                    ResetCheckAward();
                    PlayerControl.Instance.RestRun();
                    foreach (Transform child in transform)
                    {
                        Destroy(child.gameObject);
                    }
                }
            }
        }
    }


    /// <summary>
    /// Only acts in 生成. It sends away registered fish created as 奖励关, which includes the shark
    /// because AddShark sets that type.
    /// </summary>
    public void AwardEnd()
    {
        if (state == FishAwardState.生成)
        {
            state = FishAwardState.离开逃离;
            FishGameManager.instance.AllFishLeave(FishCreatType.奖励关);
            if(GameRunUI.instance)GameRunUI.instance.m_fishUI.game_fishCrazyStop();
        }
    }
    #endregion

    #region 奖励关卡，过程地图设计
    /// <summary>
    /// Layout file name for the editor buttons, prefixed with pathStr.
    /// </summary>
    [HowinInspectorButton("保存地图", "SaveMapHandler", isRefresh = true)]
    [HowinInspectorButton("清除地图", "ClearChildTrans")]
    [HowinInspectorButton("打开地图", "LoadMapHandler")]
    [HowinInspectorTag("编辑")]
    [HowinInspectorLabel("地图名字")]
    public string mapName="";

    private string pathStr = "fishAward/";
    
    /// <summary>
    /// Carries the 计算 button; its value is not read in this class.
    /// </summary>
    [HowinInspectorButton("计算", "StartProb")]
    [HowinInspectorTag("概率")]
    public bool blnP;
    [HowinInspectorLabel("奖励关类型")]
    public FishRewardType rewardType;
    public FishAwardProbVO[] probList;
    public FishAwardShark[] sharkList;
    public FishAwardProbVO[] prob2List;

    /// <summary>
    /// Weighted pick: total the weights, draw r in [0,1], and take the first entry whose running
    /// share reaches r. Weights 1 and 3 give shares .25 and .75; r = .4 fails at .25 and passes at
    /// 1.0, so index 1 is chosen. The loop continues after the pick to write each prob as a
    /// percent, and falls back to the last entry if rounding leaves r above the sum. An empty list
    /// throws at probList[ind].
    /// </summary>
    private string GetMapName(FishAwardProbVO[] probList)
    {
        float total = 0f;
        int i = 0;
        for (i = 0; i < probList.Length; i++)
        {
            total += probList[i].weight;
        }
        float probGap = 0f;
        float prob = 0f;
        float r = Random.value;

        int ind = -1;
        for (i = 0; i < probList.Length; i++)
        {
            prob = probList[i].weight / total;
            probList[i].prob = prob * 100;
            if (ind < 0)
            {
                probGap += prob;
                if (r <= probGap)
                {
                    ind = i;
                }
            }
        }
        if (ind < 0)
        {
            ind = probList.Length - 1;
        }
        // As a side effect it sets the stage length for non-shark types (the UI's crazy time if
        // the UI exists, otherwise the entry's time) and restarts the stage clock.
        if (rewardType != FishRewardType.追赶关) awardTotalTime = GameRunUI.instance ? GameRunUI.instance.m_fishUI.game_getBullectCrazyTime() : probList[ind].time;
        awardCurrTime = 0f;
        return probList[ind].mapName;
    }
    
    
    // The 计算 button: each layout's share of its list (prob).
    void StartProb()
    {
        // Each call also makes a random pick and resets awardCurrTime; the returned names are
        // discarded.
        GetMapName(probList);
        GetMapName(prob2List);
    }

    /// <summary>
    /// Stage length in seconds, set by GetMapName or by the shark's catchTime.
    /// </summary>
    float awardTotalTime;

    /// <summary>
    /// Elapsed stage time, capped at awardTotalTime; the shark branches move it to catchTime or
    /// back to restoreTime.
    /// </summary>
    float awardCurrTime;

    /// <summary>
    /// Index of the next layout entry, and seconds since the previous spawn.
    /// </summary>
    int awardDataInd = 0;
    float awardDataTimeCurr = 0f;

    FishAwardSingleData[] dataList;

    void UpdateCheckEnd(float dt)
    {
        if (state != FishAwardState.生成) return;
        // A live chase that has reached catchTime: the shark has caught the boat.
        if (IsRewardSharkRestore(false) && awardCurrTime >= curAwardShark.catchTime)
        {
            // Resumes the run once, then holds awardCurrTime at catchTime for testTime seconds
            // before restoring. With catchTime 10 and restoreTime 6, the else branch then counts 4
            // more seconds and ends the stage.
            if (GameControl.instance.isRunFromGame)
            {
                if (curTestTime == 0)
                {
                    awardCurrTime = curAwardShark.catchTime;
                    PlayerControl.Instance.RestRun();
                }
                curTestTime += dt;
                
                if (curTestTime >= testTime)
                {
                    isRecycle = true;
                    PlayerControl.Instance.StopRun();
                    awardCurrTime = curAwardShark.restoreTime;
                    splineControl.RestoreTime(curAwardShark.restoreTime);
                }
            }
            else
            {
                // Shows the continue prompt once, with curTestTime = 1 as the flag, and waits for
                // OnGameContinue.
                if (curTestTime == 0)
                {
                    curTestTime = 1;
                    awardCurrTime = curAwardShark.catchTime;
                    if (!GameControl.instance.isLevelMode)
                    {
                        PlayerControl.Instance.RestRun();
                    }
                    ShotManager.instance.isWaitPay = true;
                    HowinLog.Log("FishAwardLevelManager: the shark at " + splineControl.transform.position + " caught the boat at " + PlayerControl.Instance.trans.position);
                    GameFishContinueUI.Show((int) rewardType);
                }
            }
        }
        else
        {

            // Used for layouts, for a chase before the catch, and after a restore. The stage ends
            // only when time is up and isRecycle is set; the UI gets the seconds remaining.
            awardCurrTime += dt;
            if (awardCurrTime >= awardTotalTime)
            {
                awardCurrTime = awardTotalTime;
                if (isRecycle)
                {
                    AwardEnd();
                }
            }
            if (GameRunUI.instance)
            {
                GameRunUI.instance.m_propUI.m_propTips.RefreshTime(awardTotalTime - awardCurrTime);
            }
        }
    }
    
    #region 编码

    /// <summary>
    /// Loads the picked layout and restarts from entry 0. isRecycle is set so the stage ends when
    /// its time runs out.
    /// </summary>
    void LoadData(FishAwardProbVO[] probList)
    {
        dataList = HowinXMLLoader.instance.Load<FishAwardSingleData>(pathStr + GetMapName(probList), true);
        awardDataInd = 0;
        awardDataTimeCurr = 0f;
        isRecycle = true;
    }
    void UpdateAwardData(float dt)
    {
        if (state != FishAwardState.生成) return;
        awardDataTimeCurr += dt;
        CheckDataTime(true);
    }
    
    /// <summary>
    /// Starts a live chase: clock and catch flag cleared, isRecycle false.
    /// </summary>
    void LoadShark()
    {
        awardCurrTime = 0f;
        curTestTime = 0f;
        isRecycle = false;
        //随机概率
        curAwardShark = InitShark();
        AddShark(curAwardShark);
    }

    /// <summary>
    /// Draws 0–99 and returns the first shark whose probability exceeds it, so the values act as
    /// ascending cumulative thresholds. With 30 and 100, draws 0–29 pick the first and 30–99 the
    /// second. The last shark is the fallback; an empty list throws.
    /// </summary>
    FishAwardShark InitShark()
    {
        int range = Random.Range(0, 100);
        for (int i=0;i< sharkList.Length;i++)
        {
            if (range < sharkList[i].probability)
            {
                return sharkList[i];
            }
        }
        return sharkList[sharkList.Length - 1];
    }

    void UpdateShark(float dt)
    {

    }

    /// <summary>
    /// Spawns every entry whose gap has elapsed within one frame, recursing for chains of zero
    /// gaps up to the layout's end, and wraps to the start so the layout repeats from the next
    /// frame. An empty dataList throws.
    /// </summary>
    void CheckDataTime(bool isUpdate)
    {
        // Keeps the index in range after wrapping.
        awardDataInd=Mathf.Clamp(awardDataInd,0, dataList.Length-1);
        // Gaps count from the previous spawn. With gaps 0, 0, 2, entries 0 and 1 spawn on the
        // first frame and entry 2 spawns 2 s later.
        if (dataList[awardDataInd].showGapTime <= awardDataTimeCurr)
        {
            AddFish();
            awardDataTimeCurr = 0f;
            awardDataInd++;
            if (awardDataInd < dataList.Length)
                CheckDataTime(false);
            else awardDataInd = 0;
        }
    }
    
    /// <summary>
    /// Each spawn is a child named by its index, placed at the saved offset plus the player's
    /// position, so the layout follows the boat.
    /// </summary>
    void AddFish()
    {
        FishAwardSingleData data = dataList[awardDataInd];
        GameObject awardObj = new GameObject(awardDataInd.ToString());
        Transform trans = awardObj.transform;
        trans.parent = transform;
        trans.position = data.pos + PlayerControl.Instance.trans.position;
        FishAwardSingle single=awardObj.AddComponent<FishAwardSingle>();
        single.SetData(data);
        FishSpeciesControl fishCtrl=awardObj.AddComponent<FishSpeciesControl>();
        fishCtrl.fishSpeciesData = data.fishData;
        fishCtrl.Show(FishCreatType.奖励关);
    }

    /// <summary>
    /// The current shark's settings and its spline, used by the catch and restore steps.
    /// </summary>
    FishAwardShark curAwardShark;

    FishSplineControl splineControl;
    /// <summary>
    /// Takes a pooled fish, puts it at player + offset facing 180°, and plays its default clip. The
    /// spline gets the shark's curve with zero random spread and runDistanc = offset.z + 20 (offset
    /// z 30 gives 50). Registering with FishGameManager lets AwardEnd send it away.
    /// </summary>
    void AddShark(FishAwardShark shark)
    {
        GameObject fish = SpawnManager.Instance.GetSpawnObject(SpawnType.Fish, shark.fishId);
        fish.transform.position = PlayerControl.Instance.trans.position + shark.offset;
        fish.transform.rotation = Quaternion.Euler(0, 180f, 0);
        fish.transform.localScale = Vector3.one;
        fish.SetActive(true);
        Collider collider = fish.GetComponentInChildren<Collider>();
        awardTotalTime = shark.catchTime;
        Animation animation = fish.GetComponentInChildren<Animation>();
        if(animation != null) animation.Play(animation.clip.name);
        splineControl = fish.GetComponentInChildren<FishSplineControl>();
        if (splineControl != null)
        {
            splineControl.splineInd = shark.curveId;
            splineControl.posGap = Vector3.zero;
            splineControl.timeGap = 0f;
            splineControl.delayTimeMin = 0f;
            splineControl.delayTimeMax = 0f;
            splineControl.curveSpeed = 0f;
            splineControl.runDistanc = shark.offset.z + 20f;
            splineControl.leaveDistanc = 0f;
            splineControl.Show( );
            splineControl.SetCatchTime(shark.catchTime);
            splineControl.fishId = shark.fishId;
        }
        FishTrigger trigger = collider.GetComponent<FishTrigger>();
        if(trigger == null)
            trigger = collider.gameObject.AddComponent<FishTrigger>();
        trigger.SetFishSpineControl(splineControl,true);
        FishGameManager.instance.AddFish(splineControl);
        splineControl.creatType = FishCreatType.奖励关;
    }
    #endregion

    #region 编辑器

    /// <summary>
    /// Editor: rebuilds the saved layout as children at the raw saved positions, without the player
    /// offset, named by index.
    /// </summary>
    void LoadMapHandler()
    {
        HowinLog.Log("----" + pathStr + mapName);
        ClearChildTrans();
        FishAwardSingleData[] list = HowinXMLLoader.instance.Load<FishAwardSingleData>(pathStr + mapName,true);
        for (int i = 0; i < list.Length; i++)
        {
            Transform trans = new GameObject(i.ToString()).transform;
            trans.parent = transform;
            trans.position = list[i].pos;
            FishAwardSingle single=trans.gameObject.AddComponent<FishAwardSingle>();
            single.SetData(list[i]);
        }
    }

    void ShowFishSingle(FishAwardSingleData[] dataList)
    {
        
    }

    /// <summary>
    /// Does nothing with no children. Zeroing this position makes the saved child positions plain
    /// offsets. Renaming gives each child a unique name 0..n-1, which int.Parse uses as its array
    /// slot. Every child needs a FishAwardSingle.
    /// </summary>
    void SaveMapHandler()
    {
        if (transform.childCount == 0) return;
        transform.position = Vector3.zero;
        RenameTrans();
        HowinXMLListInfo<FishAwardSingleData> xmlInfo = new HowinXMLListInfo<FishAwardSingleData>();

        FishAwardSingleData[] list = new FishAwardSingleData[transform.childCount];
        foreach (Transform trans in transform)
        {
            FishAwardSingle single = trans.GetComponent<FishAwardSingle>();
            list[int.Parse(trans.name)] = single.GetData();
        }
        xmlInfo.Items = list;
        HowinXMLLoader.instance.Save<FishAwardSingleData>(xmlInfo, pathStr+mapName,true);
        ClearChildTrans();
    }

    /// <summary>
    /// Collects the children before renaming; names follow sibling order.
    /// </summary>
    void RenameTrans()
    {
        Transform[] transList = new Transform[transform.childCount];
        for (int i = 0; i < transform.childCount; i++)
        {
            transList[i] = transform.GetChild(i);
        }
        for (int i = 0; i < transList.Length; i++)
        {
            transList[i].name = i.ToString();
        }
    }
    [HowinInspectorButton("添加鱼", "AddFishMapHandler")]
    [HowinInspectorButton("重命名鱼", "RenameTrans")]
    public bool blnBtn;
    /// <summary>
    /// Adds an empty entry at this object's origin, named with the current child count.
    /// </summary>
    void AddFishMapHandler()
    {

        Transform trans = new GameObject(transform.childCount.ToString()).transform;
        trans.parent = transform;
        trans.localPosition = Vector3.zero;
        trans.localRotation = Quaternion.identity;
        trans.localScale = Vector3.one;
        trans.gameObject.AddComponent<FishAwardSingle>();
    }

    /// <summary>
    /// Copies the children into an array first, because destroying them while enumerating the
    /// transform would change the collection mid-loop.
    /// </summary>
    void ClearChildTrans()
    {
        transform.position = Vector3.zero;
        Transform[] transList = new Transform[transform.childCount];
        int i = 0;
        foreach (Transform trans in transform)
        {
            transList[i] = trans;
            i++;
        }
        for (i = 0; i < transList.Length; i++)
        {
            DestroyImmediate(transList[i].gameObject);
        }
    }

    #endregion
    #endregion
}
