/*
 * Component whose track entries each yield one obstacle when CatBoss throws.
 */
using UnityEngine;

public class CommonBossThrowData : MonoBehaviour {

    public CommonBossThrowTrackData[] trackData;
}
