using UnityEngine;

/// <summary>
/// An enemy spawn point of an obstacle plan. Its container (the plan's EnemyContainer of its containerId) sets it going
/// once a showing: when the player comes within the container's active distance, each spawn point of the container takes
/// its enemy from SpawnManager where it stands, facing its way, on the plan's road piece. A minion comes in on its curve,
/// by its fall or after its spawn effect, enters from its out track point to its in point and runs there; a treasure-box
/// enemy does the same; a boss fights from its in point, the carrot boss with an attack and an angry list and its rest
/// curves, the cat boss with a throw list. Its record is EnemyControlData (ObstacleGroupTransition).
/// </summary>
public class EnemyControl : MonoBehaviour
{
    public enum EnemyType
    {
        小怪,
        宝箱怪,
        胡萝卜Boss,
        猫Boss,
    }

    // 与主角同向 (0) faces along the track, 与主角反向 toward the player.
    public enum EnemyDirType
    {
        与主角同向,
        与主角反向,
    }

    // The lane, valued as its lane number.
    public enum TrackType
    {
        左 = -1,
        中 = 0,
        右 = 1,
    }

    // Told once when an enemy of the spawn point leaves the road; isSquare: it kept its container's hold.
    public delegate void RemoveEnemyEvent(EnemyBase enemy, bool isSquare);

    public int containerId;
    public EnemyType enemyType;
    public int enemyId;
    // The curves a minion may fly in on (BezierCurveManager's, -1 for none), or the carrot boss's rest curves.
    public int[] curveIds;
    public int level;
    public int HP;
    // How far a minion enters along the track, from its out point back to its in point.
    public float distance;
    public float enterSpeed;
    public float runSpeed;
    public TrackType trackType;
    // The height a minion falls from once in.
    public float height;
    // How far a minion that slides across the lanes (to shiftTarget) goes before it leaves.
    public float trackLength;
    public float shiftTarget;
    // The track points on the plan's road piece where a minion runs (in) and where it comes in (out).
    public TrackIndexAndOffset trackPointIn = new TrackIndexAndOffset();
    public TrackIndexAndOffset trackPointOut = new TrackIndexAndOffset();
    public float track2Length;
    // How far beside its lane a minion comes in.
    public float shiftOffset;
    public float distaceOffset;
    public EnemyDirType dirType;
    // The ids a boss's lists are drawn from: the carrot boss's attack and angry lists, the cat boss's throw list
    // (BossDataManager).
    public int[] bossAttackRandom;
    public int[] bossAngryRandom;
    public Enemy.NPCPassType npcPassType;
    public bool lookPlayer;
    // A hold of the spawn point's own; without one (no keepSpeed) the enemy keeps its container's hold.
    public float keepDuration;
    public float keepDistance;
    public float keepSpeed;
    public BossRewardData[] bossReward;

    EnemyContainer container;

    void Update()
    {
        if (Master.GameState != GameState.Running)
            return;
        if (container == null)
            container = FindContainer();
        if (container == null || container.hadUsed)
            return;
        Transform player = PlayerControl.Instance.trans;
        if (Vector3.Dot(player.forward, container.transform.position - player.position) > container.activeDistance)
            return;
        container.hadUsed = true;
        foreach (EnemyControl point in transform.parent.GetComponentsInChildren<EnemyControl>())
            if (point.containerId == containerId)
                point.Spawn();
    }

    EnemyContainer FindContainer()
    {
        foreach (EnemyContainer found in transform.parent.GetComponentsInChildren<EnemyContainer>())
            if (found.containerID == containerId)
                return found;
        return null;
    }

    /// <summary>
    /// Takes the spawn point's enemy from the pool and sets it going.
    /// </summary>
    public void Spawn()
    {
        if (container == null)
            container = FindContainer();
        Ground ground = GetComponentInParent<Ground>();
        GameObject go = SpawnManager.Instance.GetSpawnObject(SpawnType.小怪, enemyId);
        go.transform.position = transform.position;
        go.transform.rotation = transform.rotation;
        go.SetActive(true);
        bool isSquare = keepSpeed <= 0;
        float stillDis = isSquare ? container.keepDistance : keepDistance;
        float stillSpeed = isSquare ? container.keepSpeed : keepSpeed;
        float stillTime = isSquare ? container.keepDuration : keepDuration;
        switch (enemyType)
        {
            case EnemyType.小怪:
                Enemy enemy = go.GetComponent<Enemy>();
                enemy.npcPassType = npcPassType;
                enemy.Init(GetCurve(), enemyId, enterSpeed, runSpeed, (int)trackType, dirType, shiftTarget, trackLength, shiftOffset, height, distance, level, HP, lookPlayer);
                enemy.SetEnemyControlPos(trackPointIn, trackPointOut, ground, ground);
                enemy.SetStillState(stillDis, stillSpeed, stillTime, isSquare, OnRemoveEnemy);
                break;
            case EnemyType.宝箱怪:
                TresureBoxEnemy box = go.GetComponent<TresureBoxEnemy>();
                box.Init(GetCurve(), enterSpeed, runSpeed, (int)trackType, dirType, shiftTarget, trackLength, shiftOffset, height, distance, level, HP, lookPlayer);
                box.SetEnemyControlPos(trackPointIn, trackPointOut, ground);
                // A box always holds once told to, so only a hold that moves is given.
                if (stillSpeed > 0)
                    box.SetStillState(stillDis, stillSpeed, stillTime, isSquare, OnRemoveEnemy);
                // The box's recycling takes it off the bullets' targets; nothing else puts it on.
                BulletManager.instance.AddEnemy(go);
                break;
            case EnemyType.胡萝卜Boss:
                CarrotBoss carrot = go.GetComponent<CarrotBoss>();
                carrot.SetEnemyControlPos(trackPointIn, ground);
                carrot.Init(GetCurves(), BossDataManager.Instance.attackDataList[Draw(bossAttackRandom)].attackData,
                    BossDataManager.Instance.angryDataList[Draw(bossAngryRandom)].attackData, (int)trackType, HP, bossReward);
                BossAppear();
                break;
            case EnemyType.猫Boss:
                CatBoss cat = go.GetComponent<CatBoss>();
                cat.Init(BossDataManager.Instance.commonAttackList[Draw(bossAttackRandom)].ids, (int)trackType, HP, bossReward);
                cat.SetEnemyControlPos(trackPointIn, ground);
                BossAppear();
                break;
        }
        HowinLog.Log("EnemyControl: " + enemyType + " " + enemyId + " comes in at " + go.transform.position + ", lane " + (int)trackType);
    }

    // The boss fight begins: the road is a boss's until the boss dies.
    static void BossAppear()
    {
        BossDataManager.Instance.IsBossAppear = true;
        GroundManager.instance.groundType = GroundType.Boss;
    }

    static int Draw(int[] ids)
    {
        return ids == null || ids.Length == 0 ? 0 : ids[Random.Range(0, ids.Length)];
    }

    // A copy of one of the curves, drawn at random; none for -1 or no curve.
    BezierData GetCurve()
    {
        int id = curveIds == null || curveIds.Length == 0 ? -1 : curveIds[Random.Range(0, curveIds.Length)];
        return id == -1 ? null : BezierCurveManager.Instance.bezier[id].Clone();
    }

    BezierData[] GetCurves()
    {
        if (curveIds == null || curveIds.Length == 0)
            return null;
        BezierData[] curves = new BezierData[curveIds.Length];
        for (int i = 0; i < curves.Length; i++)
            curves[i] = BezierCurveManager.Instance.bezier[curveIds[i]].Clone();
        return curves;
    }

    void OnRemoveEnemy(EnemyBase enemy, bool isSquare)
    {
        HowinLog.Log("EnemyControl: " + enemy.name + " left the road");
    }
}
