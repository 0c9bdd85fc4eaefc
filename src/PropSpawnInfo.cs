using UnityEngine;

/// <summary>
/// A prop of an obstacle plan: where it stands (in its own fields), which prop it is, how long it lasts, its pickup
/// radius and how likely it shows. Its record is PropSpawnInfoData (ObstacleGroupTransition).
/// </summary>
public class PropSpawnInfo : MonoBehaviour
{
    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.identity;
    public Vector3 localScale = Vector3.one;
    public int spawnID;
    public float duration;
    public float colliderRadius;
    public float showRate;
    public bool isShow;
}
