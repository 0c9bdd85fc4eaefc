/*
 * Turns a screen tap into player shots and runs the live bullets. EnemySelected casts a ray from
 * the camera and either aims at an enemy or picks a free direction. It then fires the shoot
 * animation event and makes bullets through CreateBullet, which reuses a pooled bullet,
 * instantiates the prefab loaded by SetBulletPrefab, or takes a skill effect prefab. The gun's
 * shootType sets the pattern: one bullet, a 闪电链 chain that BulletShootRepeat extends through
 * CreateRepeatBullet, or a 散弹 spread grouped in BulletShootScattered. UpdateBullet must be called
 * from outside to advance bullets and return finished ones. OnEnable must run before
 * SetBulletPrefab, which needs the container object, and a prefab must be loaded before firing.
 */
using System.Collections.Generic;
using UnityEngine;

public class BulletManager : MonoBehaviour
{
    /// <summary>
    /// Read from the loaded prefab's Bullet component in SetBulletPrefab, then checked by
    /// EnemySelected to choose between single, 闪电链 chain and 散弹 spread firing.
    /// </summary>
    private GunShootType shootType;
    /// <summary>
    /// Set in Awake, so the last BulletManager to wake is the one other code reaches.
    /// </summary>
    public static BulletManager instance;
    public Transform shootPoint;
    public float frequency;
    /// <summary>
    /// Used on two scales: CanShootEnemy compares it with a forward distance in world units, while
    /// CheckDirectionWithPlayer compares it with a dot product of unit vectors, which lies between
    /// -1 and 1.
    /// </summary>
    public float minShootDistance;
    public float maxShootDistance;
    /// <summary>
    /// Searched by array length in GetScatteredRandomRange; each entry's length is the bullet count
    /// of one 散弹 shot.
    /// </summary>
    public ScatteredRandomAngleArray[] scatteredRangeConfig;
    /// <summary>
    /// Filled and emptied through AddEnemy and RemoveEnemy; it supplies chain targets and
    /// Resurrection victims.
    /// </summary>
    public List<GameObject> enemyList = new List<GameObject>(); //当前画面中的敌人
    List<Bullet> bulletList = new List<Bullet>(); //当前所有子弹
    /// <summary>
    /// Inactive bullets kept for reuse; RecycleBullet adds to it and CreateBullet takes from the
    /// front.
    /// </summary>
    List<GameObject> bulletPool = new List<GameObject>(); //对象池子弹
    List<Bullet> skillBulletList = new List<Bullet>(); //技能子弹
    List<BulletShootRepeat> repeatBulletList = new List<BulletShootRepeat>();
    List<BulletShootScattered> scatteredBulletList = new List<BulletShootScattered>();
    float curRunTime = 0;
    public float offset = 1; //误差误差
    /// <summary>
    /// Largest sideways offset from shootPoint, in world units, at which CanShootEnemy still
    /// accepts an enemy.
    /// </summary>
    public float minShiftDistance = 20; //最高距离  
    /// <summary>
    /// Screen-point z passed to ScreenToWorldPoint when the ray hits nothing, so the aim point lies
    /// this far in front of the camera.
    /// </summary>
    public float depth = 50;

    GameObject bulletObj;
    GameObject bulletPrefab; //子弹预制
    /// <summary>
    /// Radius around the player inside which Resurrection kills enemies.
    /// </summary>
    public float resurrectionDis = 50;

    /// <summary>
    /// Per-shot count: the cap given to each 闪电链 chain, and the array length that selects the 散弹
    /// angle config.
    /// </summary>
    private int maxRepeatBulletCount = 3; //连续发射子弹最大累积数目
    /// <summary>
    /// Starts at -1 so the first valid type, 1 or more, always loads.
    /// </summary>
    private int bulletID = -1; //最近一个子弹id

    void Awake()
    {
        instance = this;
    }
    void OnEnable()
    {
        curRunTime = 0;
        // Reuses an existing object named "Bullet" as the container for pooled bullets, or creates
        // one at the world origin.
        bulletObj = GameObject.Find("Bullet");
        if (!bulletObj)
        {
            bulletObj = new GameObject("Bullet");
            bulletObj.transform.parent = null;
            bulletObj.transform.position = Vector3.zero;
            bulletObj.transform.rotation = Quaternion.identity;
            bulletObj.transform.localScale = Vector3.one;
        }
    }

    public void SetBulletPrefab(int type, int count)
    {
        // Stored even when the type is then ignored, so the count can change without reloading the
        // prefab.
        maxRepeatBulletCount = count;

        if (type < 1) return;
        else if (type == bulletID) return;
        else
        {
            bulletID = type;
            // Bullets from the previous prefab are dropped: lists cleared and the container's
            // children destroyed.
            bulletList.Clear();
            bulletPool.Clear();
            repeatBulletList.Clear();
            scatteredBulletList.Clear();
            bulletPrefab = Resources.Load<GameObject>("Bullet/Bullet_" + type);
            shootType = bulletPrefab.GetComponent<Bullet>().shootType;
            for (int i = 0; i < bulletObj.transform.childCount; i++)
            {
                // DestroyImmediate removes the child at once and shifts the next one to index 0,
                // so the decrement keeps i at 0 until the container is empty.
                DestroyImmediate(bulletObj.transform.GetChild(i).gameObject);
                i--;
            }
            Resources.UnloadUnusedAssets();
        }
    }
    public void UpdateBullet()
    {
        // Logic returns true when a bullet is done; RecycleBullet removes it from bulletList, so i
        // steps back to visit the item that moved into its slot.
        for (int i = 0; i < bulletList.Count; i++)
        {
            if (bulletList[i].Logic())
            {
                RecycleBullet(bulletList[i]);
                i--;
            }
        }

        for (int i = 0; i < skillBulletList.Count; i++)
        {
            if (skillBulletList[i].Logic())
            {
                // Skill bullets go back to SpawnManager, not to the local pool.
                SpawnManager.Instance.PutbackSpawnObject(skillBulletList[i].gameObject);
                skillBulletList.RemoveAt(i);
                i--;
            }
        }

        for (int i = 0; i < repeatBulletList.Count; i++)
        {
            // A true result ends tracking of that chain.
            if (repeatBulletList[i].Update())
            {
                repeatBulletList.RemoveAt(i--);
            }
        }
    }

    public void EnemySelected(Vector3 position)
    {
        if (!CameraFollow.Instance.cam.gameObject.activeSelf) return;//UI还在移动,ray算错了

        // The ray only hits the Enemy and Ground layers, up to 300 units away.
        int layerMask = 1 << LayerMask.NameToLayer("Enemy") | 1 << LayerMask.NameToLayer("Ground");
        RaycastHit hit;

        bool hasShoot = false;
        Vector3 direction = Vector3.zero;
        float distance = 0;

        if (Physics.Raycast(CameraFollow.Instance.cam.ScreenPointToRay(position), out hit, 300, layerMask))
        {
            EnemyBase enemy = hit.collider.GetComponentInParent<EnemyBase>();
            if (enemy != null && CanShootEnemy(enemy))
            {
                // Signed sideways offset of the enemy from the player. Example: with roadWidth 3,
                // an enemy 4 units to the left gives -4, so type is -1; anything within ±3 keeps
                // type 0.
                float value = Vector3.Dot(PlayerControl.Instance.trans.right, enemy.transform.position - PlayerControl.Instance.trans.position);

                int type = 0;
                if (value <= -GroundManager.instance.curGround.roadWidth) type = -1;
                else if (value >= GroundManager.instance.curGround.roadWidth) type = 1;
                GameEventDispatcher.dispatcherEvent(PlayerControl.Instance, new AnimatorEvent(AnimatorEventType.Shoot, type));

                // A CarrotBoss target gets -1 as its distance; other targets use the equipped
                // attack distance.
                distance = enemy is CarrotBoss ? -1 : PlayerControl.Instance.equipProperty.attackDistance;
                if (shootType != GunShootType.散弹)
                {
                    Bullet bullet = CreateBulletTarget(shootPoint.position, hit.collider, distance);
                    if (shootType == GunShootType.闪电链)
                    {
                        BulletShootRepeat repeat = new BulletShootRepeat();
                        repeat.maxCount = maxRepeatBulletCount;
                        repeat.curBullet = bullet;
                        repeat.closeList.Add(enemy);
                        repeat.CreateBulletEvent(CreateRepeatBullet);
                        repeatBulletList.Add(repeat);
                    }
                }

                // Direction to the collider's bounds centre, kept for the 散弹 spread below.
                direction = (hit.collider.bounds.center - shootPoint.position).normalized;
                hasShoot = true;
            }
            else if (enemy == null)
            { //打虚空

                // Ground hit: fires only if the aim passes CheckDirectionWithPlayer.
                Vector3 hitPoint = hit.point;

                direction = (hitPoint - shootPoint.position).normalized;
                if (CheckDirectionWithPlayer(direction))
                {
                    float angle = Vector3.Angle(PlayerControl.Instance.trans.forward, direction);
                    bool shiftLeft = Vector3.Dot(PlayerControl.Instance.trans.right, hitPoint - shootPoint.position) < 0;
                    // Angle from player forward, negated on the left. Example: 15 degrees left
                    // becomes -15, so type is -1; within 10 degrees either side type stays 0.
                    angle *= shiftLeft ? -1 : 1;
                    int type = 0;
                    if (angle <= -10) type = -1;
                    else if (angle >= 10) type = 1;
                    GameEventDispatcher.dispatcherEvent(PlayerControl.Instance, new AnimatorEvent(AnimatorEventType.Shoot, type));

                    // Range stops at the ground hit point or at the attack distance, whichever is
                    // nearer.
                    distance = Mathf.Min(Vector3.Distance(hit.point, shootPoint.position), PlayerControl.Instance.equipProperty.attackDistance);
                    if (shootType != GunShootType.散弹) CreateBulletDirection(shootPoint.position, direction, distance);
                    hasShoot = true;
                }
            }
        }
        else
        {
            // Nothing was hit, so the tap is projected to a point depth units in front of the
            // camera.
            position.z = depth;
            Vector3 hitPoint = CameraFollow.Instance.cam.ScreenToWorldPoint(position);
            direction = (hitPoint - shootPoint.position).normalized;
            if (CheckDirectionWithPlayer(direction))
            {
                float angle = Vector3.Angle(PlayerControl.Instance.trans.forward, direction);
                bool shiftLeft = Vector3.Dot(PlayerControl.Instance.trans.right, hitPoint - shootPoint.position) < 0;
                angle *= shiftLeft ? -1 : 1;
                int type = 0;
                if (angle <= -10) type = -1;
                else if (angle >= 10) type = 1;
                GameEventDispatcher.dispatcherEvent(PlayerControl.Instance, new AnimatorEvent(AnimatorEventType.Shoot, type));

                // No hit point exists here, so the full attack distance is used.
                distance = PlayerControl.Instance.equipProperty.attackDistance;
                if (shootType != GunShootType.散弹) CreateBulletDirection(shootPoint.position, direction, distance);
                hasShoot = true;
            }
        }

        // A 散弹 shot creates no bullet above; every spread bullet is made here from the direction
        // and distance set by whichever branch fired.
        if (hasShoot && shootType == GunShootType.散弹)
        {
            BulletShootScattered scattered = new BulletShootScattered();
            // Picks the angle config whose array length equals maxRepeatBulletCount; one bullet
            // per entry.
            ScatteredRandomAngleArray rangeConfig = GetScatteredRandomRange(maxRepeatBulletCount);
            for (int i = 0; i < rangeConfig.scatteredRangeArray.Length; i++)
            {
                ScatteredRandomAngle range = rangeConfig.scatteredRangeArray[i];
                // Tilts the aim around shootPoint.right by a random x angle, then turns it around
                // shootPoint.up by a random y angle, each within this slot's min and max.
                Vector3 vet = Quaternion.AngleAxis(Random.Range(range.rotate_x.minAngle, range.rotate_x.maxAngle), shootPoint.right) * direction;
                vet = Quaternion.AngleAxis(Random.Range(range.rotate_y.minAngle, range.rotate_y.maxAngle), shootPoint.up) * vet;
                // A CarrotBoss target's -1 becomes a real range of at least 130 units.
                if (distance == -1) distance = Mathf.Max(130, PlayerControl.Instance.equipProperty.attackDistance);
                Bullet bullet = CreateBulletDirection(shootPoint.position, vet.normalized, distance);
                scattered.bulletList.Add(bullet);
            }
            scatteredBulletList.Add(scattered);
        }

        if (GameRunUI.instance != null) GameRunUI.instance.m_tipsUI.ShowClick(position);
    }
    //取向范围判断方向是否符合射击要求
    bool CheckDirectionWithPlayer(Vector3 dir)
    {
        // dir is normalized at each call, so this is the cosine of the angle to
        // shootPoint.forward; a value of 0.5 would accept directions within 60 degrees.
        return Vector3.Dot(shootPoint.forward, dir) > minShootDistance;
    }

    /// <summary>
    /// Returns the first config whose array length equals length, or null when none matches.
    /// </summary>
    ScatteredRandomAngleArray GetScatteredRandomRange(int length)
    {
        for (int i = 0; i < scatteredRangeConfig.Length; i++)
        {
            if (scatteredRangeConfig[i].scatteredRangeArray.Length == length)
            {
                return scatteredRangeConfig[i];
            }
        }
        return null;
    }
    /// <summary>
    /// 连续射击连续销毁
    /// </summary>
    public void DestroyScatteredBullet(Bullet bullet)
    {
        // When the bullet belongs to a spread group, every bullet in that group plays its hit
        // effect and the group is dropped; the bullets stay in bulletList.
        BulletShootScattered scattered = GetCurrentScatteredBullet(bullet);
        if (scattered != null)
        {
            for (int i = 0; i < scattered.bulletList.Count; i++)
            {
                scattered.bulletList[i].PlayHitEffect();
            }
            scatteredBulletList.Remove(scattered);
        }
    }
    /// <summary>
    /// 判断子弹类型是否为分散
    /// </summary>
    public bool CheckScatteredBulletType()
    {
        return shootType == GunShootType.散弹;
    }
    /// <summary>
    /// 判断当前子弹是否为分散子弹
    /// </summary>
    public BulletShootScattered GetCurrentScatteredBullet(Bullet bullet)
    {
        // Searches every group and member; null means the bullet was not part of a 散弹 shot.
        for (int i = 0; i < scatteredBulletList.Count; i++)
        {
            for (int j = 0; j < scatteredBulletList[i].bulletList.Count; j++)
            {
                if (scatteredBulletList[i].bulletList[j] == bullet)
                {
                    return scatteredBulletList[i];
                }
            }
        }
        return null;
    }
    /// <summary>
    /// 创建连续子弹连续使用 
    /// </summary>
    Bullet CreateRepeatBullet(BulletShootRepeat sender)
    {
        //获取当前可射击的距离最短的enemy
        EnemyBase tempEnemy = null;
        float dis = 0;
        // Finds the enemy nearest the chain's current bullet, skipping any that fail CanShootEnemy
        // or CanShoot, lie beyond attack distance from the player (CarrotBoss excepted), or for
        // which sender.CheckEnemyUsed is true.
        for (int i = 0; i < enemyList.Count; i++)
        {
            EnemyBase enemy = enemyList[i].GetComponent<EnemyBase>();

            float valueDis = Vector3.Distance(PlayerControl.Instance.trans.position, enemyList[i].transform.position);
            bool isCarrotOrCloseRange = enemy is CarrotBoss || valueDis < PlayerControl.Instance.equipProperty.attackDistance;

            if (!CanShootEnemy(enemy) || !enemy.CanShoot() || isCarrotOrCloseRange == false || sender.CheckEnemyUsed(enemy)) continue;
            float value = Vector3.Distance(sender.curBullet.transform.position, enemy.transform.position);
            if (tempEnemy == null)
            {
                tempEnemy = enemy;
                dis = value;
            }
            else
            {
                if (value < dis)
                {
                    dis = value;
                    tempEnemy = enemy;
                }
            }
        }

        if (tempEnemy != null)
        {
            Bullet bullet = CreateBulletTarget(sender.curBullet.transform.position, tempEnemy.GetComponentInChildren<Collider>(),
                tempEnemy is CarrotBoss ? -1 : PlayerControl.Instance.equipProperty.attackDistance);
            // The chain moves on: the new bullet becomes curBullet and its target joins closeList.
            // Null is returned when no candidate is left.
            sender.curBullet = bullet;
            sender.closeList.Add(tempEnemy);
            return bullet;
        }
        else return null;
    }


    bool CanShootEnemy(EnemyBase enemy)
    {
        if (enemy.CanShoot())
        {
            // Uses the first child collider's position. Its forward distance along
            // shootPoint.forward must reach minShootDistance and its sideways offset must stay
            // within minShiftDistance; at 25 units right with the default 20 it is rejected.
            Vector3 parentColliderPos = enemy.GetComponentInChildren<Collider>().transform.position;

            float forward = Vector3.Dot(parentColliderPos - shootPoint.position, shootPoint.forward);
            float right = Vector3.Dot(parentColliderPos - shootPoint.position, shootPoint.right);
            if (forward >= minShootDistance && Mathf.Abs(right) <= minShiftDistance)
            {
                return true;
            }
        }
        return false;
    }



    bool CheckEnemyExist(EnemyBase enemy)
    {
        for (int i = 0; i < enemyList.Count; i++)
        {
            if (enemyList[i] == enemy.gameObject) return true;
        }
        return false;
    }

    int comparison(GameObject a, GameObject b)
    {
        if (a.GetComponent<EnemyBase>().isFirstShoot) return -1;
        else if (b.GetComponent<EnemyBase>().isFirstShoot) return 1;

        int heightValue = GetComparisonHeight(a, b);

        if (heightValue == 0)
        {
            int forwardValue = GetComparisonForward(a, b);
            if (forwardValue == 0)
                return GetComparisonShift(a, b);
            else
                return forwardValue;
        }
        else
            return heightValue;
    }

    //返回正数时 b 在 a 后面
    int GetComparisonForward(GameObject a, GameObject b)
    {
        Vector3 hipPos = PlayerControl.Instance.trans.position;
        float valueA = Vector3.Dot(PlayerControl.Instance.trans.forward, a.GetComponentInChildren<Collider>().transform.position - hipPos);
        float valueB = Vector3.Dot(PlayerControl.Instance.trans.forward, b.GetComponentInChildren<Collider>().transform.position - hipPos);

        if (valueA > valueB) return 1;
        else if (valueA == valueB) return 0;
        else return -1;
    }

    /// <summary>
    /// 怪物高度相比较 并优先处理高度较高的怪物
    /// </summary>
    int GetComparisonHeight(GameObject a, GameObject b)
    {
        float valueA = a.transform.position.y;
        float valueB = b.transform.position.y;

        if (valueA > valueB) return 1;
        else if (valueA == valueB) return 0;
        else return -1;
    }

    //返回正数时 b 在 a 后面
    int GetComparisonShift(GameObject a, GameObject b)
    {
        Vector3 hipPos = PlayerControl.Instance.trans.position;
        float valueA = Vector3.Dot(PlayerControl.Instance.trans.right, a.GetComponentInChildren<Collider>().transform.position - hipPos);
        float valueB = Vector3.Dot(PlayerControl.Instance.trans.right, b.GetComponentInChildren<Collider>().transform.position - hipPos);

        if (valueA > valueB) return 1;
        else if (valueA == valueB) return 0;
        else return -1;
    }

    int GetComparisonDistance(GameObject a, GameObject b)
    {
        Vector3 hipPos = PlayerControl.Instance.trans.position;
        // Compares distances from the player to each enemy's first child collider, so sorting puts
        // nearer enemies first.
        float valueA = Vector3.Distance(hipPos, a.GetComponentInChildren<Collider>().transform.position);
        float valueB = Vector3.Distance(hipPos, b.GetComponentInChildren<Collider>().transform.position);

        if (valueA > valueB) return 1;
        else if (valueA == valueB) return 0;
        else return -1;
    }

    /// <summary>
    /// 给技能使用的知道怪物的排序
    /// </summary>
    public void SkillSortEnemy()
    {
        // Reorders the shared enemyList in place, which also changes the order CreateRepeatBullet
        // and Resurrection walk it in.
        enemyList.Sort(GetComparisonDistance);
    }

    Bullet CreateBulletTarget(Vector3 position, Collider target, float distance)
    {
        Bullet bullet = CreateBullet(position);
        bullet.SetForwardTarget(target, distance);

        if (MusicManager.instance)
            MusicManager.instance.PlayBullet();		
        return bullet;
    }

    Bullet CreateBulletDirection(Vector3 position, Vector3 direct, float distance)
    {
        Bullet bullet = CreateBullet(position);
        bullet.SetForwardDirection(direct, distance);

		if (MusicManager.instance)
			MusicManager.instance.PlayBullet();
		return bullet;
    }

    Bullet CreateBullet(Vector3 position)
    {
        GameObject t_bulletObj;
        Bullet t_bullet;
        // During a skill light effect, bullets come from SpawnManager's effect prefab and are
        // tracked in skillBulletList. Otherwise the pool front is reused, or a new prefab instance
        // is parented to the container.
        if (SkillManager.Instance.isLightEffect)
        {
            t_bulletObj = SpawnManager.Instance.GetSpawnObjectByPrefab(SkillManager.Instance.bulletEffect, false);
            t_bullet = t_bulletObj.GetComponent<Bullet>();
            skillBulletList.Add(t_bullet);
        }
        else
        {
            if (bulletPool.Count > 0)
            {
                t_bulletObj = bulletPool[0];
                bulletPool.RemoveAt(0);
            }
            else
            {
                t_bulletObj = Instantiate(bulletPrefab);
                t_bulletObj.transform.parent = bulletObj.transform;
            }
            t_bullet = t_bulletObj.GetComponent<Bullet>();
            bulletList.Add(t_bullet);
        }
        t_bulletObj.transform.position = position;
        // Every bullet starts with shootPoint's rotation, even chain bullets spawned at another
        // bullet's position.
        t_bulletObj.transform.rotation = shootPoint.rotation;
        t_bulletObj.SetActive(true);
		return t_bullet;
    }

    public void RecycleBullet(Bullet bullet)
    {
        // Meant for bulletList bullets; the object is deactivated and kept for CreateBullet.
        bulletList.Remove(bullet);
        bullet.gameObject.SetActive(false);
        bulletPool.Add(bullet.gameObject);
    }


    public void AddEnemy(GameObject enemy)
    {
        enemyList.Add(enemy);
    }

    public void RemoveEnemy(GameObject enemy)
    {
        enemyList.Remove(enemy);
    }

    public void AddSkillBullet(Bullet bullet)
    {
        skillBulletList.Add(bullet);
    }

    public void Resurrection()
    {
        for (int i = 0; i < enemyList.Count; i++)
        {
            // Kills every enemy within resurrectionDis of the player that has an Enemy component
            // and can still be shot.
            if (Vector3.Distance(PlayerControl.Instance.trans.position, enemyList[i].transform.position) <= resurrectionDis)
            {
                Enemy enemy = enemyList[i].GetComponent<Enemy>();
                if(enemy != null && enemy.CanShoot())
                    enemy.OnDead();
            }
        }
    }
}
