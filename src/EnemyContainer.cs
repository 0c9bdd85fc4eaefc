/*
 * Editor-named data for an enemy container's activation distance and standoff duration, distance
 * and speed; hadUsed is cleared on every enable, so a reactivated container starts unused.
 */
using UnityEngine;
using ZP.Data.Interface;
using ZP.Core;

public class EnemyContainer : MonoBehaviour
{
    [UniName("容器ID", false, enable = false)]
    public int containerID;
    [UniName("激活距离", false)]
    public float activeDistance;
    [UniName("僵持时间",false)]
    //僵持时间
    public float keepDuration;
    [UniName("僵持距离",false)]
    //僵持距离
    public float keepDistance;
    [UniName("僵持速度",false)]
    //僵持时速度
    public float keepSpeed;
    [HideInInspector]
    public bool hadUsed = false;
    private void OnEnable()
    {
        hadUsed = false;
    }
}
