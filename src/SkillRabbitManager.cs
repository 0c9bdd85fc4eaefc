/*
 * After Init, launches one rabbit or bullet effect per interval while the game is running. Each
 * launch aims at the first eligible enemy within range, or, while the count lasts, goes in a
 * random direction. The manager deactivates itself when it can do neither. The range comes only
 * from the write-only Distance property, so set it before launches begin. Launch points in start
 * are used in turn.
 */
using UnityEngine;

public class SkillRabbitManager : MonoBehaviour {

    public Transform[] start;
    public int maxCount = 6;
    public float interval;

    private float distance;
    private int index;
    private float curTime;
    private int count;

    private int type;

    public void Init(int type) {
        index = 0;
        // Starting at interval makes the first launch happen on the first running frame.
        curTime = interval;
        count = maxCount;
        this.type = type;
    }

    void Update() {
        // The timer only advances while the game is running, so time spent in other states does
        // not count.
        if (Master.GameState == GameState.Running) {
            if (curTime < interval)
                curTime += Time.deltaTime;
            else
            {//创建技能兔子
                // Enemies are sorted before the search, and the first eligible one in that order
                // is taken.
                BulletManager.instance.SkillSortEnemy();
                curTime = 0;
                if (!CheckRabbitCanUse()) {
                    gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// 检测是否有允许兔子的地方
    /// </summary>
    bool CheckRabbitCanUse() {
        for (int i = 0; i < BulletManager.instance.enemyList.Count; i++)
        {
            EnemyBase enemy = BulletManager.instance.enemyList[i].GetComponent<EnemyBase>();
            // A CarrotBoss is considered only while CheckRest is true. Other enemies always pass
            // this test.
            if (!(enemy is CarrotBoss) || ((CarrotBoss)enemy).CheckRest())
            {
                // The enemy must be ahead of the player along the player's forward by at least
                // minShootDistance, and not already claimed by a skill.
                if (!enemy.isSkillShoot && enemy.CanShoot() &&
                    Vector3.Dot(PlayerControl.Instance.trans.forward, enemy.transform.position - PlayerControl.Instance.trans.position) >= BulletManager.instance.minShootDistance) {//敌人没有被射击和召唤
                    float dis = Vector3.Distance(PlayerControl.Instance.trans.position, enemy.transform.position);
                    if (dis <= distance) {
                        enemy.isSkillShoot = true;
                        CreateRabbit(enemy);
                        // Targeted launches still happen after the count reaches zero, but random
                        // ones need a remaining count. With maxCount 6 and no targets, six random
                        // launches occur, then the manager turns off.
                        if (count > 0) count--;
                        return true;
                    }
                }
            }
        }
        if (count > 0)
        {
            count--;
            CreateRabbit();
            return true;   
        }
        return false;
    }

    /// <summary>
    /// 创建
    /// </summary>
    void CreateRabbit(EnemyBase enemy = null) {
        // Wraps back to the first launch point after the last one.
        if (index >= start.Length) index = 0;

        // Type 0 uses the rabbit effect, and any other type uses the bullet effect.
        GameObject effectPrefab = type==0 ? SkillManager.Instance.rabbitEffect : SkillManager.Instance.bulletEffect;
        GameObject rabbitObj = GameObject.Instantiate(effectPrefab);
        rabbitObj.transform.position = start[index].position;
        rabbitObj.transform.rotation = start[index].rotation;
        rabbitObj.SetActive(true);

        if (enemy == null)
        {
            SkillStartRandom rand = start[index].GetComponent<SkillStartRandom>();
            Vector3 forward = rabbitObj.transform.forward;
            // Tilts the point's forward by a random angle around its right axis, then turns it by
            // a random angle around its up axis. The ranges come from that point's
            // SkillStartRandom.
            Vector3 randomForward = Quaternion.AngleAxis(Random.Range(rand.randomAngle.rotate_x.minAngle, rand.randomAngle.rotate_x.maxAngle),
                start[index].right) * forward;
            randomForward = Quaternion.AngleAxis(Random.Range(rand.randomAngle.rotate_y.minAngle, rand.randomAngle.rotate_y.maxAngle),
                start[index].up) * randomForward;

            if (type == 0)
            {
                SkillRabbit rabbit = rabbitObj.GetComponent<SkillRabbit>();
                rabbit.Init(randomForward, distance);
            }
            else
            {
                Bullet bullet = rabbitObj.GetComponent<Bullet>();
                bullet.SetForwardDirection(randomForward, distance);
                BulletManager.instance.AddSkillBullet(bullet);
            }
        }
        else
        {
            if (type == 0)
            {
                SkillRabbit rabbit = rabbitObj.GetComponent<SkillRabbit>();
                rabbit.Init(enemy);
            }
            else
            {
                Bullet bullet = rabbitObj.GetComponent<Bullet>();
                bullet.SetForwardTarget(enemy.GetComponentInChildren<Collider>());
                BulletManager.instance.AddSkillBullet(bullet);
            }
        }

        

        // Advanced after every launch, targeted or not, so the next one uses the next point.
        index++;
    }

    public float Distance { set { distance = value; } }
}
