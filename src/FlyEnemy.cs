/*
 * Drives a pooled flying enemy through three phases while the game is running or the level is
 * completing: a descent timed to the action clip, forward flight at the player's current speed,
 * and a two-stage death animation before going back to the spawn pool. OnEnable resets state and
 * sets up the descent. OnColliderResult spends health and starts the death. CanShoot reports the
 * flying phase.
 */
using UnityEngine;

public class FlyEnemy : MonoBehaviour {
	public Animation animation;
	public Animation deadAnimation;
	public string actionName;
	public string flyName;
	public string deadName;
	public float maxHeight;
	public float fallHeight;

	private Transform playerTrans;
	private float actionTime;
	private float curTime;
	private float startSpeed;
	private float gravity;
	private bool isAction;
	private bool isFly;
	private bool isDead;
	private bool isRecycle;
	private EnemyBlood enemyBlood;

	// Use this for initialization
	void Start () {
		playerTrans = PlayerControl.Instance.transform;
		enemyBlood = GetComponent<EnemyBlood>();
	}

	// Update is called once per frame
	void Update () {
		if (Master.GameState == GameState.Running || Master.GameState == GameState.LevelComplete) {
			if (isAction) {
				// The final step is clamped so the total travel ends exactly at the clip length
				// instead of overshooting.
				float deltaTime;
				if (curTime + Time.deltaTime > actionTime)
					deltaTime = actionTime - curTime;
				else
					deltaTime = Time.deltaTime;
				float distance = startSpeed * deltaTime + gravity * Mathf.Pow(deltaTime, 2) / 2;
				startSpeed += gravity * deltaTime;
				transform.position += transform.up * distance;
				curTime += Time.deltaTime;
				if (curTime >= actionTime) {
					isAction = false;
					isFly = true;
					animation.Play (flyName);
					// The enemy joins the bullet target list only once it is flying, and death
					// removes it again.
					BulletManager.instance.enemyList.Add(gameObject);
				}
			} else if (isFly) {
				transform.position += transform.forward * PlayerControl.Instance.currentSpeed * Time.deltaTime;
			} else if (isDead) {
				if (animation.gameObject.activeSelf) {
					if (!animation.IsPlaying(deadName)) {
						animation.gameObject.SetActive(false);
						deadAnimation.gameObject.SetActive(true);
						deadAnimation.Play(deadAnimation.clip.name);
					}
				} else {
					if (!deadAnimation.isPlaying) {
						isRecycle = true;
						SpawnManager.Instance.PutbackSpawnObject(gameObject);
					}
				}
			}
		}
	}

	public bool CanShoot() {
		if (isFly && !isDead)
			return true;
		else
			return false;
	}
	
	void OnEnable() {
		animation.gameObject.SetActive(true);
		deadAnimation.gameObject.SetActive(false);
		curTime = 0;
		isFly = false;
		isDead = false;
		isRecycle = false;
		GetComponent<Collider>().enabled = true;
		isAction = true;
		transform.position += transform.up * maxHeight;
		animation.Play(actionName);
		actionTime = animation[actionName].length;
		// Constant gravity, with a starting speed of minus gravity times the clip length, makes
		// the descent cover maxHeight minus fallHeight and end at rest. For example, maxHeight 10,
		// fallHeight 2 and length 2 give gravity 4, a start speed of -8 and a drop of 8.
		gravity = 2 * (maxHeight - fallHeight) / Mathf.Pow(actionTime, 2);
		startSpeed = - gravity * actionTime;
	}
	
	public void OnColliderResult() {
		if (enemyBlood.curValue > 0) {
			enemyBlood.curValue--;
			if (enemyBlood.curValue <= 0) {
				isDead = true;
				isFly = false;
				animation.Play(deadName);
                BulletManager.instance.enemyList.Remove(gameObject);
                GetComponent<Collider>().enabled = false;
			}
		}
    }
}
