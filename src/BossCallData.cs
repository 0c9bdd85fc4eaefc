/*
 * Component whose inspector fields hold spawn settings: track and direction types, curve and enemy
 * ids, distance, offsets, height and speeds.
 */
using UnityEngine;

public class BossCallData : MonoBehaviour
{
    public EnemyControl.TrackType trackType;
    public EnemyControl.EnemyDirType dirType;
    public int[] curveId;
    public int[] enemyId;
    public float distance;
    [UniName("偏移", false)]
    // 刷怪点坐标偏移
    public float shift;
    [UniName("高度", false)]
    public float height;
    [UniName("距离差", false)]
    public float dis_offset = 0;    // 距离差
    // 怪物的移动速度
    public float enterSpeed;
    public float runSpeed;
}
