/*
 * Editor holder for one layout entry. GetData captures the gap, species data and world position
 * for saving. SetData restores the gap and species, and the caller sets the position. A red wire
 * cube marks the entry in the scene.
 */
using HowinInspector;
using UnityEngine;


public class FishAwardSingle : MonoBehaviour
{
    public FishSpeciesData[] fishData;

    [HowinInspectorLabel("出现时间（距离上一条鱼的时间）")]
    public float showGapTime = 0f;

    public FishAwardSingleData GetData()
    {
        FishAwardSingleData data = new FishAwardSingleData();
        data.showGapTime = showGapTime;
        data.fishData = fishData;
        data.pos = transform.position;
        return data;
    }

    public void SetData(FishAwardSingleData dataVal)
    {
        showGapTime = dataVal.showGapTime;
        fishData = dataVal.fishData;
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireCube(transform.position, Vector3.one);
    }
}
