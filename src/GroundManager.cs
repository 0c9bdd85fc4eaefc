using UnityEngine;

/// <summary>
/// Lays the road: the first pieces at the start, then one more ahead each time the player runs onto the next piece,
/// each at the end of the one before and linked to it; the piece left behind is recycled once the player is past it.
/// </summary>
public class GroundManager : MonoBehaviour
{
    public static GroundManager instance;
    // The same manager under the name one caller uses.
    public static GroundManager Instance { get { return instance; } }

    // The lane width of each road kind, by road number - 1 ("Road_<n>"): the one road width of the game.
    public float[] roadWidth = { Ground.RoadWidth, Ground.RoadWidth, Ground.RoadWidth, Ground.RoadWidth, Ground.RoadWidth, Ground.RoadWidth, Ground.RoadWidth, Ground.RoadWidth,
        Ground.RoadWidth, Ground.RoadWidth, Ground.RoadWidth, Ground.RoadWidth, Ground.RoadWidth, Ground.RoadWidth, Ground.RoadWidth };

    // The first ground laid: destroyed, not pooled, once the player has left it.
    public GameObject FirstPlace;

    // The map: the ground ids laid in turn; a re-roll draws them at random.
    public int[] groundIds = { 1, 2, 3 };
    public int defaultRoadID = 1;

    // How many pieces are kept laid beyond the one the player runs on.
    public int groundsAhead = 3;

    // The scene the road belongs to (1-based).
    public int SceneID = 1;

    // The piece the player runs on, and the next one.
    public Ground curGround;
    public Ground nextMapGround { get { return curGround.nextGround; } }

    // A boss fights on the road (until it dies), or not.
    public GroundType groundType;

    // The road is the tutorial's equipment road: its equipment triggers show the equipment to take.
    public bool isEquipRoad;

    // The camera of a level's victory (GameOver), inactive until then.
    public WinCamera winCamera;

    Ground lastGround;
    int laidCount;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        for (int i = 0; i <= groundsAhead; i++)
            AssetManager.instance.LoadNewGround(groundIds[laidCount % groundIds.Length]);
    }

    /// <summary>
    /// Lays ground at the end of the road.
    /// </summary>
    public void AddGround(Ground ground)
    {
        ground.Reset(defaultRoadID);
        // The speed the player runs on it (a beaten boss hands it back to the player).
        ground.moveSpeed = PlayerControl.Instance.speed;
        if (lastGround == null)
        {
            FirstPlace = ground.gameObject;
            curGround = ground;
        }
        else
            PlaceAfter(lastGround, ground);
        lastGround = ground;
        laidCount++;
        HowinLog.Log("GroundManager: laid " + ground.name + " at " + ground.StartPoint.position + ", obstacle plan " + ground.obstacleID + ", decoration plan " + ground.buildID);
    }

    /// <summary>
    /// The player has run onto ground: the piece it left is recycled once the player is past it, and one more is laid.
    /// </summary>
    public void EnterGround(Ground ground)
    {
        curGround.SetOldFlag(true);
        curGround = ground;
        AssetManager.instance.LoadNewGround(groundIds[laidCount % groundIds.Length]);
    }

    /// <summary>
    /// Re-rolls the map beyond the next piece: the pieces laid there go back and pieces of ground ids drawn at random take
    /// their place.
    /// </summary>
    public void ChangeMapRandom()
    {
        Ground ground = nextMapGround.nextGround;
        nextMapGround.nextGround = null;
        lastGround = nextMapGround;
        int count = 0;
        for (; ground != null; count++)
        {
            Ground after = ground.nextGround;
            ground.preGround = ground.nextGround = null;
            ground.GetComponent<Obstacles>().OnDisableObstacle();
            ground = after;
        }
        for (int i = 0; i < count; i++)
            AssetManager.instance.LoadNewGround(groundIds[Random.Range(0, groundIds.Length)]);
    }

    /// <summary>
    /// The current piece's lane path has changed: the pieces after it are laid again from the end of the new path.
    /// </summary>
    public void ResetNextMapByChangeTrack()
    {
        for (Ground ground = curGround; ground.nextGround != null; ground = ground.nextGround)
            PlaceAfter(ground, ground.nextGround);
        HowinLog.Log("GroundManager: " + curGround.name + " on lane path " + curGround.curRoadID + ", the road goes on from " + curGround.EndPoint.position);
    }

    // Moves ground so that the start of its lane path lies on the end of pre's, facing the same way, and links the two.
    void PlaceAfter(Ground pre, Ground ground)
    {
        Transform end = pre.EndPoint;
        Transform start = ground.StartPoint;
        ground.transform.rotation = end.rotation * Quaternion.Inverse(start.rotation) * ground.transform.rotation;
        ground.transform.position += end.position - start.position;
        pre.nextGround = ground;
        ground.preGround = pre;
    }
}
