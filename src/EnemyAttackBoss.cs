/*
 * Pooled enemy that is thrown along a parabola onto a landing point, then runs along a track, and,
 * if flagged to attack the boss, flies at the boss after touching the player. Init must be called
 * before each reuse: it resets the state to throwing, solves the gravity for the throw and caches
 * the boss collider's centre. While the game runs, Update advances the current state each frame.
 * It returns the object to the pool once the enemy is behind the player and beyond the hide
 * distance.
 */
using System;
using UnityEngine;
	//攻击猫老板的怪
public class EnemyAttackBoss : EnemyBase
{
	private const int State_Throw = 1;
	private const int State_Move = 2;
	private const int State_Attack = 3;
	public float flySpeed;
	//攻击猫老板
	public bool attackBoss;
	public Animation ani;
	public GameObject effect;
	private int curState;
	private EnemyTrackInfo enemyTrackIn;
	private float runSpeed;
	private float startSpeed;
	private float throwTime;
	private int trackId;

	private float curTime;

	private Transform trans;

	private float throwGravity;
	private Vector3 throwDir;
	private float throwDistance;

	private CatBoss catBoss;

	private bool isEnemyVisible = true;

	private Vector3 targetPos;
	private AudioSource audioSource;
	private void Awake()
	{
		trans = transform;
		audioSource = GetComponent<AudioSource>();
	}
	public void Init(CatBoss catBoss, EnemyTrackInfo enemyTrackIn, float runSpeed, float startSpeed, float throwTime, int trackId,Vector3 endPos)
	{
		curState = State_Throw;

		this.enemyTrackIn = enemyTrackIn;
		this.runSpeed = runSpeed;
		this.startSpeed = startSpeed;
		this.throwTime = throwTime;
		this.trackId = trackId;
		this.catBoss = catBoss;
		curTime = 0;
		//计算重力加速度,从抛物线公式计算得出
		float height = Vector3.Dot(Vector3.up, endPos - trans.position);
		// Solves height = startSpeed·t + g·t²/2 for g. For example, height 3, startSpeed 5 and
		// throwTime 1 give g = −4, so the vertical speed falls from 5 to 1 and the enemy ends
		// exactly at endPos height.
		throwGravity = 2.0f * (height - startSpeed * throwTime) / Mathf.Pow(throwTime, 2);
		Vector3 throwStart = trans.position;
		// Flattening the start to the end's height keeps the horizontal direction and distance
		// free of the vertical drop.
		throwStart.y = endPos.y;
		throwDir = (endPos - throwStart).normalized;
		throwDistance = Vector3.Distance(endPos, throwStart);
		trans.forward = throwDir;

		isEnemyVisible = true;
		targetPos = catBoss.GetComponentInChildren<Collider>().bounds.center;
		if (ani != null) {
			// Rewinding, sampling and then stopping poses the model at the clip's first frame
			// without leaving it playing until landing.
			ani[ani.clip.name].time = 0;
			ani.Play(ani.clip.name);
			ani.Sample();
			ani.Stop();
		}
        if (effect) effect.SetActive(false);
	}
	private void Update()
	{
		if (Master.GameState == GameState.Running)
		{
			//当怪物行进距离超出玩家视野范围便进入对象池等待再生产
			if (Vector3.Dot(PlayerControl.Instance.trans.forward, this.trans.position - PlayerControl.Instance.trans.position) < 0 &&
				Vector3.Distance(this.trans.position, PlayerControl.Instance.trans.position) > ObstacleGroup.HideDistance)
			{
				SpawnManager.Instance.PutbackSpawnObject(this.gameObject);
			}
			else
			{
				if (curState == State_Throw)
				{
					//计算在下一帧时敌人的位置
					float deltaTime = curTime + Time.deltaTime <= throwTime ? Time.deltaTime : throwTime - curTime;
					float height = startSpeed * deltaTime + throwGravity * Mathf.Pow(deltaTime, 2) / 2;
					startSpeed += throwGravity * deltaTime;
					trans.position += Vector3.up * height + throwDir * throwDistance * deltaTime / throwTime;

					curTime += Time.deltaTime;
					if (curTime >= throwTime)
					{
						curTime = 0;
						curState = State_Move;
						if(ani != null)
							ani.Play(ani.clip.name);
						if (effect) PlayEffect(effect);
						if (audioSource)
						{
							if (MusicManager.instance&&MusicManager.instance.IsMusicOn)
							{
								audioSource.Play();
							}
						}
					}
				}
				else if (curState == State_Move)
				{
					// Steps runSpeed·deltaTime along the track info using base-class helpers, and
					// faces against the track direction.
					trans.position -= MoveBack(enemyTrackIn, runSpeed * Time.deltaTime);
					trans.forward = -GetDirectionLerp(enemyTrackIn);
				}
                else if(curState == State_Attack)
                {
					// Once the boss is dead (its model hidden) or gone, the last target point is kept, so the enemy still
					// reaches it.
					if (isEnemyVisible)
					{
						if (catBoss.gameObject.activeSelf && !catBoss.CheckDead())
							targetPos = catBoss.GetComponentInChildren<Collider>().bounds.center;
						else
							isEnemyVisible = false;
					}
					float distance = Vector3.Distance(targetPos, transform.position);
					// A t of flySpeed·dt/distance moves flySpeed·dt units per frame, and Lerp
					// clamps t at 1, so a near target is reached in one step.
					this.transform.position = Vector3.Lerp(this.transform.position, targetPos, flySpeed * Time.deltaTime / distance);

					// Getting within one unit counts as a hit: the boss is hurt and the enemy goes
					// back to the pool.
					if (Vector3.Distance(transform.position,targetPos)<1)
					{
						catBoss.OnHurt();
						SpawnManager.Instance.PutbackSpawnObject(gameObject);
					}
				}
                
			}
		}
	}
	private void OnTriggerEnter(Collider collider)
	{
		// Only a collider both named and tagged Player counts. A boss attacker then switches to
		// flying at the boss, while the others are pooled and report an obstacle hit on the
		// player.
		if (collider.name.Equals("Player") && collider.CompareTag("Player"))
		{
			//把自己放回对象池
			if (attackBoss)
			{
				curState = State_Attack;
                if (effect) effect.SetActive(false);
            }
			else
			{
				SpawnManager.Instance.PutbackSpawnObject(this.gameObject);
				GameEventDispatcher.dispatcherEvent(this, new CharacterGetObstacleEvent(this, PlayerControl.Instance, 0, 0));
			}
			
		}
	}
}
