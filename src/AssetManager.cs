using System.Collections.Generic;
using HowinInspector;
using UnityEngine;

/// <summary>
/// Makes the road pieces and keeps the ones taken back for reuse. A piece for ground id N is built from the
/// shipped prefab "Road_N" (a RoadModelGenerator with its segment, and a second lane path where it holds one), with the fish of "data/FishGroupData_N" if any; the
/// pieces are kept under this object, and go with it.
/// </summary>
public class AssetManager : MonoBehaviour
{
    public static AssetManager instance;

    readonly List<GameObject> pool = new List<GameObject>();

    void Awake()
    {
        instance = this;
    }

    public Ground GetGround(int groundId)
    {
        string roadName = "Road_" + groundId;
        GameObject piece = pool.Find(go => go.name == roadName + "(Clone)");
        if (piece != null)
        {
            pool.Remove(piece);
            piece.SetActive(true);
            return piece.GetComponent<Ground>();
        }
        piece = (GameObject)Instantiate(Resources.Load<GameObject>(roadName), transform);
        piece.GetComponent<RoadModelGenerator>().CreateRoadModel();
        FishGroupData fishes = FishGroup.ImportXMLDataInPlayingMode(roadName);
        if (fishes != null)
            RoadModelConfig.CreateFishMode(piece.transform, fishes);
        Ground ground = piece.GetComponent<Ground>();
        // A second lane path, where the piece holds one: the points of its "LanePath2", in order.
        Transform lane2 = piece.transform.Find("LanePath2");
        if (lane2 != null)
        {
            Transform[] nodes = new Transform[lane2.childCount];
            for (int i = 0; i < nodes.Length; i++)
                nodes[i] = lane2.GetChild(i);
            ground.trackNodes = new[] { ground.trackNodes[0], new GroundTrackNode { nodes = nodes } };
        }
        Obstacles plans = piece.GetComponent<Obstacles>();
        HowinLog.Log("AssetManager: built " + piece.name + ": " + ground.trackNodes[0].nodes.Length + " track nodes, "
            + plans.obstacle.Length + " obstacle plans, " + plans.build.Length + " decoration plans" + (fishes != null ? ", fishes" : ""));
        return ground;
    }

    /// <summary>
    /// Lays a piece of ground id at the end of the road, with one of its obstacle plans and one of its decoration plans
    /// (drawn at random) shown.
    /// </summary>
    public void LoadNewGround(int groundId)
    {
        Ground ground = GetGround(groundId);
        Obstacles plans = ground.GetComponent<Obstacles>();
        ground.obstacleID = ShowPlan(plans.obstacle);
        ground.buildID = ShowPlan(plans.build);
        GroundManager.instance.AddGround(ground);
        // The river fish that go with the obstacle plan shown, where the piece is laid.
        FishGroup fishes = ground.GetComponentInChildren<FishGroup>();
        if (fishes != null)
            fishes.ShowFishLevelGroup(GroundManager.instance.SceneID, ground.obstacleID);
    }

    // Shows one of the plans; its number (from 1, as the plans are named), or 0 when there is none.
    static int ShowPlan(GameObject[] plans)
    {
        if (plans.Length == 0)
            return 0;
        int id = Random.Range(1, plans.Length + 1);
        plans[id - 1].SetActive(true);
        return id;
    }

    /// <summary>
    /// A beaten boss's treasure chest ("BossTreasure"), kept with the road, for the boss to place and show.
    /// </summary>
    public GameObject getBossTreasure()
    {
        GameObject chest = (GameObject)Instantiate(Resources.Load<GameObject>("BossTreasure"), transform);
        chest.SetActive(false);
        return chest;
    }

    /// <summary>
    /// Takes an object back for reuse; hide deactivates it.
    /// </summary>
    public void addObject(GameObject go, bool hide)
    {
        if (hide)
            go.SetActive(false);
        pool.Add(go);
        HowinLog.Log("AssetManager: took back " + go.name);
    }
}
