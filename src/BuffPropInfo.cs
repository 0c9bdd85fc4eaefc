using UnityEngine;

/// <summary>
/// A buff prop of an obstacle plan: its kind, where it stands (in its own fields), which prop it is, how long its buff
/// keeps, how likely it shows and its pickup box. Its record is BuffPropInfoData (ObstacleGroupTransition).
/// </summary>
public class BuffPropInfo : MonoBehaviour
{
    public BuffPropType type;
    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.identity;
    public Vector3 localScale = Vector3.one;
    public int spawnID;
    public float buffKeepDuration;
    public float showRate;
    public Vector3 colliderSize;
    public bool isShow;
}
