/*
 * One saved layout entry: offset, species data, and seconds after the previous spawn.
 */
using System;
using HowinInspector;
using UnityEngine;

[Serializable]
public class FishAwardSingleData:HowinXMLItemInfo
{
    public Vector3 pos;
    public FishSpeciesData[] fishData;

    public float showGapTime = 0f;
}
