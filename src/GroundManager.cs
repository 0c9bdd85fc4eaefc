using UnityEngine;

/// <summary>
/// Lays the road: asks AssetManager for the pieces of its grounds and chains each at the end of the one before.
/// </summary>
public class GroundManager : MonoBehaviour
{
    public static GroundManager instance;
    // The same manager under the name one caller uses.
    public static GroundManager Instance { get { return instance; } }

    // The lane width of each road kind, by road number - 1 ("Road_<n>"): the one road width of the game.
    public float[] roadWidth = { Ground.RoadWidth, Ground.RoadWidth, Ground.RoadWidth };

    // The first ground laid: destroyed, not pooled, once the player has left it.
    public GameObject FirstPlace;

    // The grounds laid at the start, by ground id.
    public int[] groundIds = { 1, 2, 3 };
    public int defaultRoadID = 1;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        Ground last = null;
        foreach (int groundId in groundIds)
        {
            Ground ground = AssetManager.instance.GetGround(groundId);
            if (last == null)
                FirstPlace = ground.gameObject;
            else
                PlaceAfter(last, ground);
            ground.Reset(defaultRoadID);
            last = ground;
        }
    }

    // Moves ground so that its start point lies on pre's end point, facing the same way, and links the two.
    void PlaceAfter(Ground pre, Ground ground)
    {
        Transform end = pre.DefaultEndPoint;
        Transform start = ground.DefaultStartPoint;
        ground.transform.rotation = end.rotation * Quaternion.Inverse(start.rotation) * ground.transform.rotation;
        ground.transform.position += end.position - start.position;
        pre.nextGround = ground;
        ground.preGround = pre;
    }
}
