using UnityEngine;

/// <summary>
/// The river fish of one obstacle plan of a road piece (a child of its FishGroup), kept as their saved record: its
/// places of fish (FishSpeciesControl, under their groups) are made from the record, and each time the group is shown
/// every place sets a road fish swimming.
/// </summary>
public class FishLevelGroup : MonoBehaviour
{
    public int obstacleId;
    FishLevelGroupData data;
    bool isBuilt;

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

    void OnEnable()
    {
        if (data == null || data.fishSpeciesControlArrayList == null)
            return;
        if (!isBuilt)
        {
            isBuilt = true;
            foreach (FishSpeciesControlArrayData array in data.fishSpeciesControlArrayList)
            {
                Transform group = Place(transform, array.name, array.localPosition, array.localRotation);
                foreach (FishSpeciesControlData species in array.fishSpeciesControlArray)
                    Place(group, species.name, species.localPosition, species.localRotation).gameObject.AddComponent<FishSpeciesControl>().fishSpeciesData = species.fishSpeciesData;
            }
        }
        foreach (FishSpeciesControl species in GetComponentsInChildren<FishSpeciesControl>())
            species.Show(FishCreatType.道路);
    }

    // A child at its saved place (x, y, z) and turn (Euler angles).
    static Transform Place(Transform parent, string name, float[] position, float[] rotation)
    {
        Transform child = new GameObject(name).transform;
        child.parent = parent;
        child.localPosition = position != null ? new Vector3(position[0], position[1], position[2]) : Vector3.zero;
        child.localRotation = rotation != null ? Quaternion.Euler(rotation[0], rotation[1], rotation[2]) : Quaternion.identity;
        return child;
    }
}
