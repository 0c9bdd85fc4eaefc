/*
 * One weighted layout choice; GetMapName picks by weight, writes prob as a percent, and uses time
 * when no UI exists.
 */
using System;
using HowinInspector;
using UnityEngine;
[Serializable]

public class FishAwardProbVO
{
    [HowinInspectorLabel("地图名字")]
    public string mapName;
    [HowinInspectorLabel("总时间")]
    public float time;
    [HowinInspectorLabel("出现权重")]
    public float weight;
    [HowinInspectorLabel("出现概率（只读）")]
    public float prob;
}
