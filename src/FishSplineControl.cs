/*
 * Moves one fish along its own randomly jittered copy of a shared spline from FishSplineManager,
 * sends it fleeing when the player gets close, and finally hands it back to SpawnManager. Show
 * resets every flag and hides the model. On the next Update in the Running state, Init builds the
 * path, and from then on boolean flags pass control from stage to stage: distance check, spline
 * motion, turn, leave dash, end. All stages are called every frame in a fixed order, so a flag set
 * by one stage is acted on by a later stage in that same frame. Catch, CatchTouch and
 * CatchBossTouch are called from outside; they award gold and then either destroy the fish or show
 * the hurt material.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using HowinGame;
using UnityEngine;

public class FishSplineControl : MonoBehaviour
{
	[HowinInspectorLabel("路径点偏移")]
	public Vector3 posGap;

	[HowinInspectorLabel("路径点时间偏移")]
	public float timeGap;

	[HowinInspectorLabel("延迟时间最小")]
	public float delayTimeMin;

	[HowinInspectorLabel("延迟时间最大")]
	public float delayTimeMax;

	[HowinInspectorLabel("曲线移动速度")]
	public float curveSpeed;

	[HowinInspectorLabel("逃离的最近点点")]
	public Vector3 leaveMin;

	[HowinInspectorLabel("逃离的最远点点")]
	public Vector3 leaveMax;

	[HowinInspectorLabel("鱼模型")]
	public GameObject model;

	/// <summary>
	/// Target of the leave dash, chosen in StartLeave: x and y come from the leave range, and z is
	/// taken relative to the fish's z at that moment.
	/// </summary>
	private Vector3 leaveEndPos;

	private Quaternion leaveEndQuat;

	private Quaternion leaveStartQuat;

	/// <summary>
	/// Duration of the current leave stage; it first times the turn and is then reused for the
	/// dash.
	/// </summary>
	private float leaveTime;

	private Vector3 leaveStartVec;

	/// <summary>
	/// Clock along the spline; it starts at minus the random delay, so the fish drifts for that
	/// long before it follows the curve.
	/// </summary>
	private float timeCurr;

	private Transform trans;

	/// <summary>
	/// Only the value 奖励关 switches on the HP rule in Catch and CatchTouch.
	/// </summary>
	[HowinInspectorHide]
	public FishCreatType creatType = FishCreatType.道路;

	[HowinInspectorLabel("金币数量")]
	[HowinInspectorTag("金币")]
	public int goldNum = 0;

	[HowinInspectorTag("进入")]
	[HowinInspectorLabel("路径控制器序号")]
	public int splineInd = 0;

	/// <summary>
	/// When the player is at or within this distance, the fish shows its model and starts moving.
	/// </summary>
	[HowinInspectorLabel("开始运动距离")]
	public float runDistanc = 100f;

	/// <summary>
	/// When the player is at or within this distance, the fish leaves its spline and flees.
	/// </summary>
	[HowinInspectorTag("逃离")]
	[HowinInspectorLabel("开始逃离距离")]
	public float leaveDistanc = 20f;

	[HowinInspectorLabel("逃离掉头最小时间")]
	public float leaveRotTimeMin = 0.2f;

	[HowinInspectorLabel("逃离掉头最大时间")]
	public float leaveRotTimeMax = 0.6f;

	[HowinInspectorLabel("逃离行走最小时间")]
	public float leaveDisTimeMin = 0.4f;

	[HowinInspectorLabel("逃离行走最大时间")]
	public float leaveDisTimeMax = 0.8f;

	/// <summary>
	/// When true, leaveEndPos.x is negated with probability one half; when false, it is negated
	/// only if the fish sits at negative x.
	/// </summary>
	[HowinInspectorLabel("逃离方向随机")]
	public bool leaveDir = true;

	/// <summary>
	/// Number of successful catches needed while the 奖励关 rule applies; Show copies it into curHP.
	/// </summary>
	[HowinInspectorTag("其他")]
	[HowinInspectorLabel("血量")]
	public int HP = 1;

	/// <summary>
	/// How long the hurt material stays on after a failed catch before the initial material is put
	/// back.
	/// </summary>
	[HowinInspectorLabel("受伤时间")]
	public float hurtTime = 0.2f;

	/// <summary>
	/// CatchTouch and CatchBossTouch look up the config with this id directly, while Catch uses it
	/// as an offset from ItemIDCustom.Fish.
	/// </summary>
	[HowinInspectorHide]
	public int fishId;

	private int curHP;

	/// <summary>
	/// Material captured once in Awake and restored after a hurt flash or on Show.
	/// </summary>
	private Material initMaterial;

	private SkinnedMeshRenderer renderer;

	private bool isHurt;

	private Material hurtMaterial;

	private float curHurtTime;

	private float leaveCurrTime = 0f;

	private float curDelayTime;

	private float catchTime;

	private float distance;

	/// <summary>
	/// This fish's own spline, built in Init from jittered points, so fish that share a spline do
	/// not move in lockstep.
	/// </summary>
	private HowinSplineLogic logic = new HowinSplineLogic();

	private bool isInit = false;

	private bool isCheckDistance = false;

	private bool isCheckLeave = false;

	private bool isFishRot = false;

	private bool isUpdateLeave = false;

	private bool isUpdateSpline = false;

	private bool isUpdateSplineEnd = false;

	/// <summary>
	/// The attribute strings name the private methods AddDraw, FishReset and RemoveDraw, which
	/// nothing else in this class calls.
	/// </summary>
	[HowinInspectorButton("添加绘制", "AddDraw")]
	[HowinInspectorButton("复位", "FishReset")]
	[HowinInspectorButton("删除绘制", "RemoveDraw")]
	public bool btnBln;

	/// <summary>
	/// Caches the transform, the first SkinnedMeshRenderer among the children and its material, and
	/// looks up the hurt material by the parent's name with "(Clone)" removed, so instantiated
	/// copies use the prefab's entry.
	/// </summary>
	private void Awake()
	{
		trans = base.transform;
		renderer = trans.GetComponentInChildren<SkinnedMeshRenderer>();
		initMaterial = renderer.material;
		hurtMaterial = FishHurtMaterialManager.Instance.GetHurtMaterial(trans.parent.name.Replace("(Clone)", ""));
	}

	/// <summary>
	/// Prepares the fish for reuse: every stage flag is cleared except isInit, the transform goes
	/// back to the local origin turned 180 degrees about y, HP is refilled, and the model is hidden
	/// until UpdateDistance shows it.
	/// </summary>
	public void Show()
	{
		isInit = true;
		isCheckDistance = false;
		isCheckLeave = false;
		isUpdateSpline = false;
		isFishRot = false;
		isUpdateLeave = false;
		isUpdateSplineEnd = false;
		distance = 0f;
		trans.localPosition = Vector3.zero;
		trans.localRotation = Quaternion.Euler(0f, 180f, 0f);
		trans.localScale = Vector3.one;
		curHP = HP;
		isHurt = false;
		// Uses StartsWith because Unity's renderer.material returns an instance whose name carries
		// a suffix; this reverts a hurt look left over from the previous life.
		if ((bool)hurtMaterial && renderer.material.name.StartsWith(hurtMaterial.name))
		{
			renderer.material = initMaterial;
		}
		model.SetActive(false);
	}

	private void Update()
	{
		// Nothing advances unless the game is Running, so paused time never builds up in timeCurr
		// or in the leave timers.
		if (Master.GameState != GameState.Running)
		{
			return;
		}
		Init();
		UpdateDistance();
		CheckLeave();
		UpdateSpline();
		UpdateFishRot();
		UpdateLeave();
		UpdateSplineEnd();
		// The hurt flash runs after the movement stages; the early return only delays restoring
		// the material until curHurtTime reaches hurtTime, which is about 12 frames at 60 fps for
		// the default 0.2.
		if (isHurt)
		{
			if (curHurtTime < hurtTime)
			{
				curHurtTime += Time.deltaTime;
				return;
			}
			isHurt = false;
			if ((bool)hurtMaterial)
			{
				renderer.material = initMaterial;
			}
		}
	}

	/// <summary>
	/// Runs once after Show and builds this fish's spline from the shared spline's non-control
	/// points.
	/// </summary>
	private void Init()
	{
		if (!isInit)
		{
			return;
		}
		isInit = false;
		float riverHalfWidth = FishSplineManager.instance.riverHalfWidth;
		HowinSpline spline = FishSplineManager.instance.GetSpline(splineInd);
		List<HowinSplinePointVO> pointList = spline.logic.pointList;
		List<HowinSplinePointVO> pathPoints = new List<HowinSplinePointVO>();
		Vector3 jitteredPos = Vector3.zero;
		// Shifts every kept point by the gap between the fish and the shared spline's first point,
		// so the path is laid out around where the fish was placed.
		Vector3 offset = trans.position - pointList[0].pos;
		float[] pointTimes = new float[pointList.Count];
		for (int i = 0; i < pointList.Count; i++)
		{
			pointTimes[i] = pointList[i].time;
			if (!pointList[i].isControl)
			{
				HowinSplinePointVO point = new HowinSplinePointVO(pointList[i]);
				point.pos += offset;
				// The first kept point is never jittered in time or position.
				if (pathPoints.Count != 0)
				{
					if (timeGap != 0f)
					{
						// Time jitter is uniform within ±timeGap; for example, with timeGap 0.3 a
						// point at 2.0 moves to somewhere in 1.7..2.3.
						point.time += UnityEngine.Random.Range(0f - timeGap, timeGap);
					}
					if (posGap.x != 0f || posGap.y != 0f || posGap.z != 0f)
					{
						jitteredPos = Vector3.zero;
						if (posGap.x != 0f)
						{
							jitteredPos.x = UnityEngine.Random.Range(0f - posGap.x, posGap.x);
						}
						if (posGap.y != 0f)
						{
							jitteredPos.y = UnityEngine.Random.Range(0f - posGap.y, posGap.y);
						}
						if (posGap.z != 0f)
						{
							jitteredPos.z = UnityEngine.Random.Range(0f - posGap.z, posGap.z);
						}
						jitteredPos = point.pos + jitteredPos;
						// A jittered x that falls outside ±riverHalfWidth is not clamped but drawn
						// again on the same side, between 16% and 100% of the half width; with the
						// default 5, an x of 6.2 becomes a value in 0.8..5.
						if (jitteredPos.x > riverHalfWidth)
						{
							jitteredPos.x = UnityEngine.Random.Range(riverHalfWidth * 0.16f, riverHalfWidth);
						}
						else if (jitteredPos.x < 0f - riverHalfWidth)
						{
							jitteredPos.x = UnityEngine.Random.Range(0f - riverHalfWidth, (0f - riverHalfWidth) * 0.16f);
						}
						point.pos = jitteredPos;
					}
				}
				pathPoints.Add(point);
			}
		}
		// Needs at least one non-control point, because pathPoints[Count - 1] reads the last kept
		// point, whose time includes its jitter.
		logic.Init(spline.isClose, spline.isLoop, pathPoints[pathPoints.Count - 1].time, HowinSplineTimeType.curDot, pathPoints.ToArray());
		timeCurr = 0f;
		trans.position = logic.GetPos(0f);
		// Faces the point 0.08 time units ahead at the fish's own height, so the fish turns only
		// around the vertical axis.
		Vector3 pos = logic.GetPos(0.08f);
		pos.y = trans.position.y;
		trans.LookAt(pos);
		HowinSplineDraw splineDraw = GetComponent<HowinSplineDraw>();
		if (splineDraw != null)
		{
			splineDraw.logic = logic;
		}
		// The path is ready, so UpdateDistance now waits for the player.
		isCheckDistance = true;
	}

	/// <summary>
	/// Once the player comes within runDistanc, the model appears, spline motion starts with
	/// timeCurr set to minus a random delay, and leave checking begins; for example, a delay of 0.5
	/// gives 0.5 s of drift first.
	/// </summary>
	private void UpdateDistance()
	{
		if (isCheckDistance)
		{
			if (Vector3.Distance(PlayerControl.Instance.trans.position, trans.position) <= runDistanc)
			{
				isCheckDistance = false;
				isUpdateSpline = true;
				curDelayTime = UnityEngine.Random.Range(delayTimeMin, delayTimeMax);
				timeCurr = 0f - curDelayTime;
				isCheckLeave = true;
				model.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Sets the spline clock directly without changing any flag; a negative value puts the fish
	/// back into its drift before the start.
	/// </summary>
	public void RestoreTime(float restoreTime)
	{
		timeCurr = restoreTime;
	}

	private void CheckLeave()
	{
		if (isCheckLeave)
		{
			if (Vector3.Distance(PlayerControl.Instance.trans.position, trans.position) <= leaveDistanc)
			{
				StartLeave();
			}
		}
	}

	/// <summary>
	/// Stops spline motion and sets up a two-stage escape, starting with a turn toward leaveEndPos
	/// over a random time between leaveRotTimeMin and leaveRotTimeMax.
	/// </summary>
	private void StartLeave()
	{
		isCheckLeave = false;
		isUpdateSpline = false;
		isFishRot = true;
		leaveEndPos.x = UnityEngine.Random.Range(leaveMin.x, leaveMax.x);
		leaveEndPos.y = UnityEngine.Random.Range(leaveMin.y, leaveMax.y);
		leaveEndPos.z = UnityEngine.Random.Range(leaveMin.z, leaveMax.z);
		if ((leaveDir && UnityEngine.Random.value < 0.5f) || (!leaveDir && trans.position.x < 0f))
		{
			leaveEndPos.x = 0f - leaveEndPos.x;
		}
		// Only z is made relative to the fish; x and y stay as drawn from the leave range.
		leaveEndPos.z += trans.position.z;
		// The turn target is set to the fish's height, so the turn faces leaveEndPos horizontally
		// even though the dash in UpdateLeave still moves in y.
		Vector3 turnTarget = leaveEndPos;
		turnTarget.y = trans.position.y;
		leaveEndQuat = Quaternion.FromToRotation(Vector3.forward, (turnTarget - trans.position).normalized);
		leaveStartQuat = trans.rotation;
		leaveStartVec = trans.position;
		leaveTime = UnityEngine.Random.Range(leaveRotTimeMin, leaveRotTimeMax);
		leaveCurrTime = 0f;
	}

	/// <summary>
	/// Blends the rotation from leaveStartQuat to leaveEndQuat; at leaveTime it snaps to the end
	/// rotation, reuses leaveTime for a random dash time and hands over to UpdateLeave. When
	/// leaveTime is zero, the snap branch runs at once, so the division never uses zero.
	/// </summary>
	private void UpdateFishRot()
	{
		if (!isFishRot)
		{
			return;
		}
		leaveCurrTime += Time.deltaTime;
		if (leaveCurrTime >= leaveTime)
		{
			trans.rotation = leaveEndQuat;
			leaveTime = UnityEngine.Random.Range(leaveDisTimeMin, leaveDisTimeMax);
			leaveCurrTime = 0f;
			isFishRot = false;
			isUpdateLeave = true;
		}
		else
		{
			trans.rotation = Quaternion.Lerp(leaveStartQuat, leaveEndQuat, leaveCurrTime / leaveTime);
			Debug.DrawLine(trans.position, leaveEndPos, Color.blue);
		}
	}

	/// <summary>
	/// Moves in a straight line from the position at StartLeave to leaveEndPos; on arrival it sets
	/// isUpdateSplineEnd, so UpdateSplineEnd removes the fish later in the same Update.
	/// </summary>
	private void UpdateLeave()
	{
		if (!isUpdateLeave)
		{
			return;
		}
		leaveCurrTime += Time.deltaTime;
		if (leaveCurrTime >= leaveTime)
		{
			trans.position = leaveEndPos;
			leaveCurrTime = 0f;
			isUpdateLeave = false;
			isUpdateSplineEnd = true;
		}
		else
		{
			trans.position = Vector3.Lerp(leaveStartVec, leaveEndPos, leaveCurrTime / leaveTime);
			Debug.DrawLine(trans.position, leaveEndPos, Color.blue);
		}
	}

	/// <summary>
	/// While IsRewardSharkRestore(false) holds, UpdateSpline stops timeCurr at this value.
	/// </summary>
	public void SetCatchTime(float catchTime)
	{
		this.catchTime = catchTime;
	}

	/// <summary>
	/// Each frame the fish is first placed back on the spline point for timeCurr and then pushed
	/// along the player's forward direction by an offset.
	/// </summary>
	private void UpdateSpline()
	{
		if (!isUpdateSpline || isUpdateSplineEnd)
		{
			return;
		}
		timeCurr += Time.deltaTime;
		// While the shark-restore check holds, the spline clock stops at catchTime.
		if (FishAwardLevelManager.instance.IsRewardSharkRestore(false) && timeCurr >= catchTime)
		{
			timeCurr = catchTime;
		}
		if (timeCurr >= 0f)
		{
			trans.position = logic.GetPos(timeCurr);
			Vector3 pos = logic.GetPos(timeCurr + 0.08f);
			pos.y = trans.position.y;
			trans.LookAt(pos);
			// In shark-restore mode the offset builds up in distance, growing each frame by the
			// player's speed times the frame time.
			if (FishAwardLevelManager.instance.IsRewardSharkRestore(false))
			{
				distance += Time.deltaTime * PlayerControl.Instance.speed;
				trans.position += PlayerControl.Instance.trans.forward * distance;
			}
			else
			{
				// A spline that does not loop is flagged as done once timeCurr passes
				// logic.duration; the fish is still placed this frame and is removed by
				// UpdateSplineEnd.
				if (!logic.isLoop && timeCurr > logic.duration)
				{
					isUpdateSplineEnd = true;
				}
				// Otherwise the offset is worked out again from the elapsed time; for example,
				// curDelayTime 0.5, timeCurr 1.5 and curveSpeed 2 give (1.5 + 0.5) * 2 = 4, plus
				// distance.
				trans.position += PlayerControl.Instance.trans.forward * ((timeCurr + curDelayTime) * curveSpeed + distance);
			}
		}
		else
		{
			// Before the delay has passed, the fish is not put on the spline; it drifts, adding
			// one frame of curveSpeed plus distance to its position each frame.
			trans.position += PlayerControl.Instance.trans.forward * (Time.deltaTime * curveSpeed + distance);
		}
	}

	private void UpdateAwardEnd()
	{
		if (trans.position.z < PlayerControl.Instance.trans.position.z + FishAwardLevelManager.instance.loseDistance)
		{
			FishAwardLevelManager.instance.AwardEnd();
		}
	}

	/// <summary>
	/// Clears the flag before calling SplineEnd, so the removal runs only once.
	/// </summary>
	private void UpdateSplineEnd()
	{
		if (isUpdateSplineEnd)
		{
			isUpdateSplineEnd = false;
			SplineEnd();
		}
	}

	public void SplineEnd()
	{
		DestoryFish();
	}

	/// <summary>
	/// Removes the fish from FishGameManager, then hands its parent object to SpawnManager.
	/// </summary>
	public void DestoryFish()
	{
		FishGameManager.instance.RemoveFish(this);
		SpawnManager.Instance.PutbackSpawnObject(trans.parent.gameObject);
	}

	public bool Catch()
	{
		// Looks up the config by item ID ItemIDCustom.Fish + fishId - 1, so fishId 1 maps to
		// ItemIDCustom.Fish itself.
		FishConfig fishConfigByItemID = FishManager.instance.getFishConfigByItemID((int)ItemIDCustom.Fish + fishId - 1);
		// The catch succeeds if the fish UI accepts it, or whenever
		// GameControl.instance.isRunFromGame is set; gold is added only when GameRunUI exists.
		if ((bool)GameRunUI.instance && GameRunUI.instance.m_fishUI.game_catchFish(fishId, GameRunUI.instance.m_fishUI.game_getCoinNumberShow(fishConfigByItemID)) || GameControl.instance.isRunFromGame)
		{
			if((bool)GameRunUI.instance) AddGold(GameRunUI.instance.m_fishUI.game_getcoinNumber(fishConfigByItemID), PlayerControl.Instance.trans.position);
			// For a 奖励关 fish under IsRewardProb2, each success costs one HP and adds gold, and
			// only the hit that brings curHP to zero destroys it; for example, HP 3 needs three
			// successes.
			if (FishAwardLevelManager.instance != null && FishAwardLevelManager.instance.IsRewardProb2() && creatType == FishCreatType.奖励关)
			{
				if (--curHP == 0)
				{
					DestoryFish();
					return true;
				}
				return false;
			}
			DestoryFish();
			return true;
		}
		// A failed catch marks the fish hurt for its whole hurt time, as CatchTouch does.
		isHurt = true;
		curHurtTime = 0f;
		if ((bool)hurtMaterial)
		{
			renderer.material = hurtMaterial;
		}
		return false;
	}

	/// <summary>
	/// Works like Catch, but the config comes from fishId directly, and both the UI and the flying
	/// gold number use the screen point of worldPosition.
	/// </summary>
	public bool CatchTouch(Vector3 worldPosition)
	{
		FishConfig fishConfigByFishID = FishManager.instance.getFishConfigByFishID(fishId);
		if ((bool)GameRunUI.instance && GameRunUI.instance.m_fishUI.game_catchFish(fishId, Camera.main.WorldToScreenPoint(worldPosition), GameRunUI.instance.m_fishUI.game_getCoinNumberShow(fishConfigByFishID)) || GameControl.instance.isRunFromGame)
		{
			if((bool)GameRunUI.instance) AddGold(GameRunUI.instance.m_fishUI.game_getcoinNumber(fishConfigByFishID), worldPosition);
			if (FishAwardLevelManager.instance != null && FishAwardLevelManager.instance.IsRewardProb2() && creatType == FishCreatType.奖励关)
			{
				if (--curHP == 0)
				{
					DestoryFish();
					return true;
				}
				return false;
			}
			DestoryFish();
			return true;
		}
		isHurt = true;
		curHurtTime = 0f;
		// Swaps in the hurt material only if it is not already showing; curHurtTime restarts
		// either way.
		if ((bool)hurtMaterial && !renderer.material.name.StartsWith(hurtMaterial.name))
		{
			renderer.material = hurtMaterial;
		}
		return false;
	}

	/// <summary>
	/// A variant that only awards gold: no HP, no destruction and no hurt flash, and the caller
	/// decides what a true result means.
	/// </summary>
	public bool CatchBossTouch(Vector3 worldPosition)
	{
		FishConfig fishConfigByFishID = FishManager.instance.getFishConfigByFishID(fishId);
		if ((bool)GameRunUI.instance && GameRunUI.instance.m_fishUI.game_catchFish(fishId, Camera.main.WorldToScreenPoint(worldPosition), GameRunUI.instance.m_fishUI.game_getCoinNumberShow(fishConfigByFishID)) || GameControl.instance.isRunFromGame)
		{
			if((bool)GameRunUI.instance) AddGold(GameRunUI.instance.m_fishUI.game_getcoinNumber(fishConfigByFishID), worldPosition);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Adds goldNum to the stored gold value, reports Fish level progress with 0, and shows the
	/// flying number at the screen point of position; the last two steps are skipped when their
	/// singletons are missing.
	/// </summary>
	private void AddGold(int goldNum, Vector3 position)
	{
		GameDataManager.addVal(G_DataType.角色金币, goldNum);
		if((bool)LevelModelManager.Instance) LevelModelManager.Instance.AddTargetProgress(LevelType.Fish, 0);
		if((bool)GameRunUI.instance) GameRunUI.instance.m_fishUI.ShowNumberFlying(goldNum, Camera.main.WorldToScreenPoint(position));
	}

	/// <summary>
	/// Forces an early escape only while the fish is waiting or on its spline and is not already
	/// turning, dashing or ending. isCheckDistance is cleared too, so UpdateDistance cannot restart
	/// spline motion; a fish that was still waiting keeps its model hidden, because only
	/// UpdateDistance shows it.
	/// </summary>
	public void StartAward()
	{
		if (!isFishRot && !isUpdateLeave && !isUpdateSplineEnd && (isCheckDistance || isUpdateSpline))
		{
			isCheckDistance = false;
			isUpdateSpline = false;
			StartLeave();
		}
	}

	/// <summary>
	/// Leaves the model active while the object is disabled; Show hides it again.
	/// </summary>
	private void OnDisable()
	{
		if (!model.activeSelf)
		{
			model.SetActive(true);
		}
	}

	private void FishReset()
	{
		Show();
	}

	/// <summary>
	/// Adds a HowinSplineDraw bound to this fish's logic if there is none; Init also rebinds one
	/// that already exists.
	/// </summary>
	private void AddDraw()
	{
		if (GetComponent<HowinSplineDraw>() == null)
		{
			HowinSplineDraw howinSplineDraw = base.gameObject.AddComponent<HowinSplineDraw>();
			howinSplineDraw.logic = logic;
		}
	}

	private void RemoveDraw()
	{
		HowinSplineDraw splineDraw = GetComponent<HowinSplineDraw>();
		if (splineDraw != null)
		{
			// DestroyImmediate removes the component at once instead of at the end of the frame.
			UnityEngine.Object.DestroyImmediate(splineDraw);
		}
	}
}
