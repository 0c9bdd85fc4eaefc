/*
 * Component holding a left probability and serializable per-track throw settings with enemy ids,
 * distance, speeds and duration.
 */
using UnityEngine;

[System.Serializable]
public class BossThrowTrackData
{
    public EnemyControl.TrackType trackType;
    public int[] enemyId;
    public float distance;
    public float startSpeed;
    public float runSpeed;
    public float duration;
}

public class BossThrowData : MonoBehaviour {
    public int leftProbability;
    public BossThrowTrackData[] trackData;    
}
