/*
 * Tests how road pieces are built from segment data and chained into a track. The game start lays
 * the shipped pieces end to end and links them. A piece left behind is hidden and handed back for
 * its ground id. Chunks become world-space nodes that face along the path, lane paths give
 * distances and lane changes, and spline nodes are laid one a unit. The Piece helper builds the
 * scene shape the generator reads and runs CreateRoadModel, so each test checks the finished
 * Ground rather than raw data.
 */
using UnityEngine;
using Xunit;
using ZP.Track;

public class RoadBuildingTests : GameTest
{
    /// <summary>
    /// Waypoints are given in the chunk's own frame; the generator places each chunk after the one
    /// before it.
    /// </summary>
    static TrackChunk Chunk(TrackMaterialType type, params TrackWaypoint[] waypoints)
    {
        return new TrackChunk { trackType = type, waypoints = waypoints };
    }

    static TrackWaypoint Point(float x, float y, float z, Quaternion rotation)
    {
        return new TrackWaypoint(new Vector3(x, y, z), rotation);
    }

    // A road piece as a scene would hold it: a RoadModelGenerator root with its segment child at the given pose.
    static GameObject Piece(Vector3 segmentPosition, Quaternion segmentRotation, bool useSpline, params TrackChunk[] chunks)
    {
        GameObject root = new GameObject("Piece");
        // The generator sits on the root; the segment is a child whose local pose is applied to
        // every waypoint.
        RoadModelGenerator generator = root.AddComponent<RoadModelGenerator>();
        GameObject segmentObject = new GameObject("Segment");
        segmentObject.transform.parent = root.transform;
        segmentObject.transform.localPosition = segmentPosition;
        segmentObject.transform.localRotation = segmentRotation;
        SegmentSequence segment = segmentObject.AddComponent<SegmentSequence>();
        segment.chunks = chunks;
        segment.useSpline = useSpline;
        // Two empty obstacle groups and one decoration group holding a single house build; these
        // must be filled in before CreateRoadModel runs.
        segment.obstacles = new[] { new ObstacleGroupData(), new ObstacleGroupData() };
        segment.builds = new[] { new BuildGroupData { builds = new[] { new BuildData { name = "House", localPosition = new Vector3(-8, 0, 5) } } } };
        segmentObject.AddComponent<SegmentGeneratorEditorBehavior>().segmentGenerator = segment;
        // Builds the model now, leaving the Ground, its track nodes and the "start" marker on the
        // root for the tests to read.
        generator.CreateRoadModel();
        return root;
    }

    [Fact]
    public void TheStartBuildsAndChainsRoadPiecesFromTheShippedSegments()
    {
        // Adding GameControl and running one frame lets its start lay the shipped Road_1 to Road_3
        // pieces as clones.
        new GameObject("GameControl").AddComponent<GameControl>();
        Engine.Frame();

        Ground[] grounds = { GameObject.Find("Road_1(Clone)").GetComponent<Ground>(), GameObject.Find("Road_2(Clone)").GetComponent<Ground>(), GameObject.Find("Road_3(Clone)").GetComponent<Ground>() };
        Ground first = grounds[0];
        Assert.Same(first.gameObject, GroundManager.instance.FirstPlace);
        Assert.Equal(Ground.RoadWidth, first.roadWidth);
        // Two chunks of 10: the second starts where the first ends.
        Transform[] nodes = first.trackNodes[0].nodes;
        // The middle node is where the two chunks meet.
        Assert.Equal(new[] { "Point_A", "point_1", "Point_B" }, System.Array.ConvertAll(nodes, n => n.name));
        for (int i = 0; i < nodes.Length; i++)
            Near(new Vector3(0, 0, 10 * i), nodes[i].position);
        // Same reference, not an equal copy: trackNode is lane 0's node array itself.
        Assert.Same(nodes, first.trackNode);
        // One distance for each span between neighbouring nodes, so three nodes give two spans of
        // 10.
        Assert.Equal(new[] { 10f, 10f }, first.trackDistance);
        Assert.NotNull(first.transform.Find("start"));
        // After building, the segment child is gone and a "start" marker is present; the model
        // holds one TrackChunkBehavior for each chunk.
        Assert.Null(first.transform.Find("Segment"));
        Assert.Equal(2, first.transform.Find("model").GetComponentsInChildren<TrackChunkBehavior>().Length);

        // Each piece starts at the end of the one before, and they are linked.
        for (int i = 1; i < grounds.Length; i++)
        {
            Near(grounds[i - 1].DefaultEndPoint.position, grounds[i].DefaultStartPoint.position);
            Assert.Same(grounds[i], grounds[i - 1].nextGround);
            Assert.Same(grounds[i - 1], grounds[i].preGround);
        }

        // Plans are children filled into Obstacles, the one drawn when the piece was laid shown; the decoration plan holds its decorations.
        Obstacles plans = first.GetComponent<Obstacles>();
        // obstacleID is 1-based: an obstacleID of 1 picks obstacle[0], and that plan is the active
        // one.
        Assert.Equal("障碍方案1", plans.obstacle[0].name);
        Assert.Equal(1, first.obstacleID);
        Assert.True(plans.obstacle[0].activeSelf);
        Assert.NotNull(plans.obstacle[0].GetComponent<ObstacleGroup>().data);
        Assert.Equal("装饰方案1", plans.build[0].name);
        Assert.True(plans.build[0].activeSelf);
        // The house keeps the local position (-8, 0, 5) from its build data.
        Near(new Vector3(-8, 0, 5), plans.build[0].transform.Find("House").localPosition);
        Assert.Equal(2, grounds[1].GetComponent<Obstacles>().obstacle.Length);

        // Road_2 asks for a spline and has fish data.
        Spline spline = grounds[1].GetComponent<Spline>();
        Assert.True(grounds[1].isSpline);
        Assert.Equal(Spline.SplineCurveType.Linear, spline.splineCurveType);
        // The spline works on lane 0's node array itself.
        Assert.Same(grounds[1].trackNodes[0].nodes, spline.nodes);
        Assert.False(first.isSpline);
        // The true argument also finds an inactive fish group; its obstacleId and name suffix
        // match the piece's obstacle plan number 1.
        FishLevelGroup fishes = grounds[1].transform.Find("Fishes").GetComponentInChildren<FishLevelGroup>(true);
        Assert.Equal(1, fishes.obstacleId);
        Assert.Equal("Fishes_1", fishes.name);
    }

    [Fact]
    public void APieceLeftBehindIsHiddenAndReusedForItsGroundId()
    {
        // Only the two managers are created, with no game start; GetGround(3) makes a piece for
        // ground id 3.
        new GameObject("AssetManager").AddComponent<AssetManager>();
        new GameObject("GroundManager").AddComponent<GroundManager>();
        Ground ground = AssetManager.instance.GetGround(3);
        Obstacles plans = ground.GetComponent<Obstacles>();
        plans.obstacle[0].SetActive(true);

        // Hides every plan and the piece itself, which returns the piece for reuse.
        plans.OnDisableObstacle();

        Assert.False(plans.obstacle[0].activeSelf);
        Assert.False(ground.gameObject.activeSelf);
        // Asking for the same id again gives back the same object and activates it; another id
        // gives a different piece.
        Assert.Same(ground, AssetManager.instance.GetGround(3));
        Assert.True(ground.gameObject.activeSelf);
        Assert.NotSame(ground, AssetManager.instance.GetGround(1));
    }

    [Fact]
    public void ChunksChainInTheGeneratorsFrameAndEveryNodeFacesAlongThePath()
    {
        GameObject cameraObject = new GameObject("Camera");
        CameraFollow follow = cameraObject.AddComponent<CameraFollow>();
        // The water chunk takes its wave camera from this CameraFollow.
        follow.cam = cameraObject.AddComponent<Camera>();
        // A ramp climbing 5 over 10, then a banked water chunk that goes on up the ramp's slope.
        Quaternion slope = Quaternion.LookRotation(new Vector3(0, 5, 10));
        Quaternion bank = Quaternion.Euler(0, 0, 20);
        // The segment sits at (3, 0, 0), turned 90° about y, so local +x maps to world -z. The
        // first waypoint, local (1, 0, 0), lands at (3, 0, 0) + (0, 0, -1) = (3, 0, -1).
        GameObject root = Piece(new Vector3(3, 0, 0), Quaternion.Euler(0, 90, 0), false,
            Chunk(TrackMaterialType.ROAD, Point(1, 0, 0, slope), Point(1, 5, 10, slope)),
            Chunk(TrackMaterialType.WATER, Point(0, 0, 0, bank), Point(0, 0, 10, bank)));

        Transform[] nodes = root.GetComponent<Ground>().trackNodes[0].nodes;
        Near(new Vector3(3, 0, -1), nodes[0].position);
        // The water chunk's 10 units run along the ramp's end rotation, so they add 10 × the unit
        // slope to the ramp's (0, 5, 10) before the 90° turn.
        Vector3 end = new Vector3(3, 0, -1) + Quaternion.Euler(0, 90, 0) * (new Vector3(0, 5, 10) + new Vector3(0, 5, 10).normalized * 10);
        Near(end, nodes[nodes.Length - 1].position);
        // Every node except the last must face its next node to within 0.1°, so the bank does not
        // tilt a node's forward off the path.
        for (int i = 0; i < nodes.Length - 1; i++)
            Assert.True(Vector3.Angle(nodes[i].forward, nodes[i + 1].position - nodes[i].position) < 0.1f, "node " + i + " faces " + nodes[i].forward);
        Assert.True(Vector3.Angle(nodes[nodes.Length - 1].forward, end - nodes[nodes.Length - 2].position) < 0.1f);
        // The start marker takes the first node's position and rotation.
        Transform start = root.transform.Find("start");
        Near(nodes[0].position, start.position);
        Assert.True(Quaternion.Angle(nodes[0].rotation, start.rotation) < 0.1f);

        // The water chunk's waves face the game camera; each frame is the road's width across.
        TrackChunkBehavior[] chunks = root.GetComponentsInChildren<TrackChunkBehavior>();
        // Only the water chunk gets a wave camera.
        Assert.Null(chunks[0].waveCamera);
        Assert.Same(follow.cam, chunks[1].waveCamera);
        // Six frame points; the first two lie 2 × RoadWidth apart.
        Assert.Equal(2 * 3, chunks[1].frames.Length);
        Assert.Equal(2 * Ground.RoadWidth, (chunks[1].frames[1] - chunks[1].frames[0]).magnitude, 3);
    }

    [Fact]
    public void LanePathsGiveDistancesBreakPointsAndFallBackToTheEndPoints()
    {
        PlayerControl player = new GameObject("Player").AddComponent<PlayerControl>();
        // MoveDirection writes the lane it picks into this player's trackId.
        player.character = player;
        // An L: 10 north, then a sharp right turn and 10 east.
        Quaternion east = Quaternion.Euler(0, 90, 0);
        // Nodes at (0,0,0), (0,0,10) and (10,0,10): the second chunk is laid turned east from the
        // first one's end.
        Ground ground = Piece(Vector3.zero, Quaternion.identity, false,
            Chunk(TrackMaterialType.ROAD, Point(0, 0, 0, Quaternion.identity), Point(0, 0, 10, Quaternion.identity)),
            Chunk(TrackMaterialType.ROAD, Point(0, 0, 0, east), Point(10, 0, 0, east))).GetComponent<Ground>();

        // Reset(1) sets curRoadID to 1 and still points trackNode at lane 0's nodes.
        ground.Reset(1);
        Assert.Same(ground.trackNodes[0].nodes, ground.trackNode);
        Assert.Equal(1, ground.curRoadID);
        Assert.Equal(new[] { 10f, 10f }, ground.trackDistance);

        // Leaving the segment before the corner's break point re-derives the lane from the side offset; within
        // a segment the lane is kept. Lanes are half a road width apart at their edges.
        TrackInfo info = new TrackInfo();
        player.trackId = 0;
        // (0, 0, 4) lies in the first span, so the lane stays 0.
        Assert.True(ground.MoveDirection(new Vector3(0, 0, 4), ref info, true));
        Assert.Equal(0, info.id);
        // Past the corner's break point at x = 4 the lane is derived again, giving trackId -1. The
        // percent is 4 / 10 = 0.4 along the second span.
        Assert.True(ground.MoveDirection(new Vector3(4, 0, 10 + 0.5f * Ground.RoadWidth + 0.1f), ref info, true));
        Assert.Equal(1, info.id);
        Assert.Equal(-1, player.trackId);
        Assert.Equal(0.4f, info.percent, 3);
        // Still inside the second span, so trackId stays -1 even though the point is far off to
        // the side.
        Assert.True(ground.MoveDirection(new Vector3(9, 0, 10 - Ground.RoadWidth), ref info, true));
        Assert.Equal(-1, player.trackId);
        // After a fresh Reset, the corner is crossed just inside the half-width line, which gives
        // trackId 0.
        ground.Reset(1);
        Assert.True(ground.MoveDirection(new Vector3(0, 0, 4), ref info, true));
        Assert.True(ground.MoveDirection(new Vector3(8, 0, 10 - 0.5f * Ground.RoadWidth + 0.1f), ref info, true));
        Assert.Equal(0, player.trackId);

        // A lane path the piece lacks falls back to its two end points.
        ground.SetTrackNode(2);
        Assert.Equal(new[] { ground.trackNodes[0].nodes[0], ground.trackNodes[0].nodes[2] }, ground.trackNode);
        Assert.Equal(new[] { Mathf.Sqrt(200) }, ground.trackDistance);
    }

    [Fact]
    public void SplineNodesAreLaidAlongTheSplineOfAPieceOneAUnit()
    {
        Quaternion east = Quaternion.Euler(0, 90, 0);
        // Six units north, then six east, with the spline turned on.
        GameObject root = Piece(Vector3.zero, Quaternion.identity, true,
            Chunk(TrackMaterialType.ROAD, Point(0, 0, 0, Quaternion.identity), Point(0, 0, 6, Quaternion.identity)),
            Chunk(TrackMaterialType.ROAD, Point(0, 0, 0, east), Point(6, 0, 0, east)));
        SplineController controller = root.AddComponent<SplineController>();
        Ground ground = root.GetComponent<Ground>();

        ground.CreateSplineNode();

        // Duration 12 = 6 + 6, one for each unit of path.
        Assert.Equal(12f, controller.Duration, 3);
        Transform[] nodes = ground.trackNode;
        // Nodes are named point1 to point12 and parented under a SplinePoints child.
        Assert.Equal(12, nodes.Length);
        Assert.Equal("point12", nodes[11].name);
        Assert.Same(root.transform.Find("SplinePoints"), nodes[0].parent);
        Near(Vector3.zero, nodes[0].position);
        // Twelve nodes with 11 gaps spread 12 units, so node i sits 12i/11 along the path. Node 5
        // is at 60/11 ≈ 5.45, still on the north leg. Node 8 is at 96/11 ≈ 8.73, which is 2.73
        // along the east leg at z = 6.
        Near(new Vector3(0, 0, 12 * 5 / 11f), nodes[5].position);
        Near(new Vector3(12 * 8 / 11f - 6, 0, 6), nodes[8].position);
        Near(new Vector3(6, 0, 6), nodes[11].position);
        Near(Vector3.right, nodes[11].forward);

        // Duration grows by √72 ≈ 8.49, the straight distance from (6, 0, 6) back to the origin.
        controller.Setup(true);
        Assert.Equal(12f + Mathf.Sqrt(72), controller.Duration, 3);
    }
}
