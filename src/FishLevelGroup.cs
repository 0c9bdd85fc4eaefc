using UnityEngine;

/// <summary>
/// The river fish of one obstacle plan of a road piece (a child of its FishGroup), kept as their saved record.
/// </summary>
public class FishLevelGroup : MonoBehaviour
{
    public int obstacleId;
    FishLevelGroupData data;

    public void SetFishLevelGroupData(FishLevelGroupData data)
    {
        this.data = data;
        obstacleId = data.obstacleId;
        name = data.name;
    }

    public FishLevelGroupData GetFishLevelGroupData()
    {
        return data;
    }
}
