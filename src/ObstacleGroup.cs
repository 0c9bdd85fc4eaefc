using UnityEngine;

/// <summary>
/// An obstacle plan of a road piece, made from its saved records.
/// </summary>
public class ObstacleGroup : MonoBehaviour
{
    public ObstacleGroupData data;

    public void CreateObstacleGroup(ObstacleGroupData data, bool isPlaying)
    {
        this.data = data;
    }
}
