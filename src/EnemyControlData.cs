using System;
using UnityEngine;

/// <summary>
/// The saved enemy spawn point of an obstacle plan (EnemyControl, through ObstacleGroupTransition): its place and its
/// child's, its settings with the enums kept as ints, and its in and out track points (the out point under the track2
/// names).
/// </summary>
[Serializable]
public class EnemyControlData
{
    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.identity;
    public Vector3 childLocalPos;
    public Quaternion childLocalRot = Quaternion.identity;
    public int containerID;
    public int enemyType;
    public int enemyId;
    public int[] curveIds;
    public int level;
    public int HP;
    public float distance;
    public float enterSpeed;
    public float runSpeed;
    public int trackType;
    public float height;
    public float trackLength;
    public float shiftTarget;
    public int curIndex;
    public float deltaDistance;
    public float track2Length;
    public int track2Index;
    public float track2DeltaDistance;
    public float shiftOffset;
    public float distaceOffset;
    public int dirType;
    public int[] bossAttackRandom;
    public int[] bossAngryRandom;
    public int npcPassType;
    public bool lookPlayer;
    public float keepDuration;
    public float keepDistance;
    public float keepSpeed;
    public BossRewardData[] bossReward;
}
