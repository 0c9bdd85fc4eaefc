/*
 * Tests small tools. Reflection reads only fields marked with the ObstacleMotorCS attribute and of
 * the asked type. The road tool groups same-material children by name and joins their meshes.
 * PlayAnimation restarts a clip with its wrap mode, and an ease curve runs from 0 to 1.
 */
using UnityEngine;
using Xunit;

public class RoadToolsTests : GameTest
{
    /// <summary>
    /// speed carries the marking attribute and hidden does not, which shows reflection filtering by
    /// attribute.
    /// </summary>
    class Motor : ObstacleMotorCS
    {
        [ObstacleMotorCS] public float speed = 3f;
        public float hidden = 4f;
    }

    [Fact]
    public void ReflectionReadsOnlyMarkedFieldsOfTheAskedType()
    {
        Motor motor = new Motor();
        Assert.Equal(3f, ReflectionUtils.GetFieldValue(motor, "speed", 0f));
        // An unmarked field gives the default back.
        Assert.Equal(-1f, ReflectionUtils.GetFieldValue(motor, "hidden", -1f));
        // speed is a float, so asking with an int default finds no match and returns -1.
        Assert.Equal(-1, ReflectionUtils.GetFieldValue(motor, "speed", -1));
        Assert.Equal("speed", ReflectionUtils.GetField(motor, "speed", typeof(float)).Name);
        Assert.Null(ReflectionUtils.GetField(motor, "speed", typeof(int)));
        Assert.Null(ReflectionUtils.GetField(motor, "hidden", typeof(float)));
        Assert.Null(ReflectionUtils.GetField(null, "speed", typeof(float)));
    }

    /// <summary>
    /// A one-vertex mesh at the given local position with the given material, plus an optional box
    /// collider.
    /// </summary>
    static GameObject Part(string name, Transform parent, Vector3 position, Material material, bool collider)
    {
        GameObject part = new GameObject(name);
        part.transform.parent = parent;
        part.transform.localPosition = position;
        part.AddComponent<MeshFilter>().sharedMesh = new Mesh { vertices = new[] { Vector3.zero } };
        part.AddComponent<MeshRenderer>().sharedMaterial = material;
        if (collider) part.AddComponent<BoxCollider>();
        return part;
    }

    [Fact]
    public void RoadChildrenOfOneMaterialAreGroupedByNameAndTheirMeshesJoined()
    {
        GameObject road = new GameObject("Road");
        Material stone = new Material(Shader.Find("Standard")) { name = "Stone" };
        Part("Lamp", road.transform, new Vector3(-5, 0, 0), stone, false);
        Part("Lamp", road.transform, new Vector3(5, 0, 0), stone, false);
        Part("Bench", road.transform, new Vector3(0, 0, 3), stone, false);
        // Only the wall has a collider.
        Part("Wall", road.transform, new Vector3(0, 0, 6), stone, true);
        CombineRoadMeshMaterialUtils tool = road.AddComponent<CombineRoadMeshMaterialUtils>();

        // One frame after resetRoadChilds lets the tool finish its grouping.
        tool.resetRoadChilds();
        Engine.Frame();

        Transform lamps = null, bench = null;
        // Groups are named after their parts with a "_" suffix, so they are found by prefix.
        foreach (Transform child in road.transform)
        {
            if (child.name.StartsWith("Lamp_")) lamps = child;
            if (child.name.StartsWith("Bench_")) bench = child;
        }
        Assert.Equal(2, lamps.childCount);
        CombineMeshes combined = lamps.GetComponent<CombineMeshes>();
        Assert.Same(stone, combined.material);
        // The lamps' vertices at x = -5 and x = 5 give a joined mesh centred at 0 and 10 wide.
        Assert.Equal(new Bounds(Vector3.zero, new Vector3(10, 0, 0)), lamps.GetComponent<MeshFilter>().sharedMesh.bounds);
        // The original lamp keeps its renderer but has it turned off.
        Assert.False(lamps.GetChild(0).GetComponent<MeshRenderer>().enabled);
        // A single bench gets a group but no CombineMeshes; the wall with its collider stays
        // directly under the road.
        Assert.Null(bench.GetComponent<CombineMeshes>());
        Assert.Same(road.transform, road.transform.Find("Wall").parent);
        // The tool removes itself once done.
        Assert.Null(road.GetComponent<CombineRoadMeshMaterialUtils>());
    }

    [Fact]
    public void PlayAnimationRestartsTheClipWithItsWrapMode()
    {
        Animation animation = new GameObject("Enemy").AddComponent<Animation>();
        animation.AddClip(new AnimationClip { name = "Run" }, "Run");
        animation.AddClip(new AnimationClip { name = "Dead" }, "Dead");
        animation.PlayAnimation("Run", true);
        Assert.True(animation.IsPlaying("Run"));
        Assert.Equal(WrapMode.Loop, animation.wrapMode);

        // The third argument restarts: Run stops, Dead plays, and the wrap mode becomes Once.
        animation.PlayAnimation("Dead", false, true);

        Assert.False(animation.IsPlaying("Run"));
        Assert.True(animation.IsPlaying("Dead"));
        Assert.Equal(WrapMode.Once, animation.wrapMode);
    }

    [Fact]
    public void EaseCurveRunsFromZeroToOneThroughItsLinearMiddle()
    {
        HowinGameTestHelp help = new GameObject("Help").AddComponent<HowinGameTestHelp>();
        Assert.Equal(0f, help.Ease(0f, 0.25f, 0.75f), 4);
        Assert.Equal(1f, help.Ease(1f, 0.25f, 0.75f), 4);
        // c = 1/π + 0.5 ≈ 0.818. The expected value (1/(2π) + 0.25)/c equals exactly 0.5, so
        // Ease(0.5) is 0.5.
        float c = 0.5f / Mathf.PI * 2 + 0.5f;
        Assert.Equal((0.5f / Mathf.PI + 0.25f) / c, help.Ease(0.5f, 0.25f, 0.75f), 4);
        // With mt, mx and my set, one frame stores Ease(1, 0.25, 0.75) = 1 in me.
        help.mt = 1f; help.mx = 0.25f; help.my = 0.75f;
        Engine.Frame();
        Assert.Equal(1f, help.me, 4);
    }
}
