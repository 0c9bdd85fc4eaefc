/*
 * Serializable data for boss attack steps, each with a type, timing values and id arrays, plus an
 * array wrapper.
 */
using UnityEngine;

[System.Serializable]
public class BossAttackData
{
    public enum AttackType
    {
        召唤小怪,
        抛出小怪,
        休息
    }

    public AttackType attackType;
    public float interval;
    public float subInterval;
    public int[] ids;
    public BossCallInterval[] callIds;
}

[System.Serializable]
public class BossAttackDataList
{
    public BossAttackData[] attackData;
}
