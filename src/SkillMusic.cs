/*
 * Moves its object straight forward at a fixed speed from where it stood on its first Update. As
 * it passes set distances it drops rows of three pickups across the road, and it destroys itself
 * one interval past the last row. While moving, it also destroys obstacles that it touches and
 * that could hurt the player.
 */
using UnityEngine;

public class SkillMusic : MonoBehaviour {
    
    /// <summary>
    /// 音符的运动速度
    /// </summary>
    public float speed = 20;

    /// <summary>
    /// 第一节的出现位置，相对于外面的容器
    /// </summary>
    public float firstDistance;
    /// <summary>
    /// 节的数量
    /// </summary>
    public int row;
    /// <summary>
    /// 两节间的间隔
    /// </summary>
    public float levelInterval;

    private Transform tr;

    private Vector3 moveDir;
    private Vector3 initPos;
    private Vector3 maxPos;

    private int curRow;

    private bool startGame;
    private Vector3 middlePoint;
	
    void OnEnable()
    {
        // Resetting here means each re-enable starts a new run from the object's current position
        // and facing.
        tr = transform;
        curRow = 0;
        startGame = false;
    }

	void Update () {
	    // Setup waits for the first Update, so it uses the position and facing the object has by
	    // then.
	    if(!startGame){
            startGame=true;
            moveDir = tr.forward.normalized;
            initPos = transform.position;
            // The end point lies one interval past the last row. For firstDistance 5, row 3 and
            // levelInterval 4, rows fall at 5, 9 and 13, and the end point is at 17.
            maxPos = initPos + moveDir * (firstDistance + row * levelInterval);
     
            //完全按曲线运行（运行轨道设计成直线的时候才运行正常）
            Vector3 earthDir = PlayerControl.Instance.running.groundMoveDirection;
            Vector3 playerPos = PlayerControl.Instance.transform.position;
            Vector3 laneStart = PlayerControl.Instance.running.groundTrackInfo.start;
            // Projects the player onto the lane's line to get the lane centre, then puts it at the
            // container's height.
            middlePoint = laneStart + earthDir * Vector3.Dot(playerPos - laneStart, earthDir);
            middlePoint.y = initPos.y;
        }

        // A negative dot product means the object has moved past maxPos along moveDir.
        if (Vector3.Dot(moveDir, maxPos - tr.position) < 0) { //容器移动到设定位置
            Destroy(gameObject);
        }
        else {
            tr.Translate(moveDir * Time.deltaTime * speed, Space.World);

            if (curRow < row) {//在设置的行数范围内
                Vector3 curPos = initPos + moveDir * (firstDistance + curRow * levelInterval);
                // middlePoint moves by the same step as the object, so it stays level with it on
                // the lane centre.
                middlePoint += moveDir * Time.deltaTime * speed;
              
                // At most one row is spawned per frame, once the object reaches or passes that
                // row's distance.
                if (Vector3.Dot(moveDir,curPos - tr.position)<=0) {
                    curRow++;

                    CreateMusicItem(middlePoint);
                    CreateMusicItem(middlePoint - tr.right * PlayerControl.Instance.roadWidth);
                    CreateMusicItem(middlePoint + tr.right * PlayerControl.Instance.roadWidth);
                }
            }
        }
    }

    /// <summary>
    /// 在指定位置创建音符
    /// </summary>
    /// <param name="position"></param>
    void CreateMusicItem(Vector3 position)
    {
        RaycastHit hit;
        // Casts down from 10 units above, up to 50 units, against the Ground layer only. Where no
        // ground is hit, no pickup is made.
        if (Physics.Raycast(position + Vector3.up * 10f, Vector3.down, out hit, 50f, 1 << LayerMask.NameToLayer("Ground")))
        {
            GameObject pickup = SpawnManager.Instance.GetSpawnObjectInEdit(SpawnType.收集物, 7);   // 从对象池中取得对象
            pickup.transform.parent = SpawnManager.Instance.musicItem.transform; // 把对象创建到 Item 文件夹下
            pickup.transform.position = hit.point + Vector3.up;
            PickupSpawn pSpawn = pickup.GetComponent<PickupSpawn>();
            pSpawn.Init(true);
            pSpawn.isSkill = true;
        }
    }

	void OnTriggerEnter(Collider col){
        if (col.CompareTag("Obstacle"))
        {
            ObstacleComponent obstacle = col.GetComponentInParent<ObstacleComponent>();
            // Only obstacles that pass CheckPlayerHurt are destroyed. In level mode, those
            // matching the level's obstacle target also add 1 to its progress.
            if (obstacle != null && obstacle.CheckPlayerHurt())
            {
                obstacle.OnDestroy();
                if (GameControl.instance.isLevelMode && LevelModelManager.Instance.CompareTarget(LevelType.GetObstacle, obstacle.obstacleID))
                {
                    LevelModelManager.Instance.AddLevelTargetProgress(1f);
                }
            }
        }	
    }
}
