using UnityEngine;

/// <summary>
/// A track segment generator: hands out its track chunks one by one, and the obstacle and decoration plans that
/// go with the road built from them.
/// </summary>
public abstract class Segment : MonoBehaviour
{
    public ObstacleGroupData[] obstacles;
    public BuildGroupData[] builds;

    /// <summary>
    /// Starts handing out chunks from chunk startIndex.
    /// </summary>
    public abstract void Init(int startIndex);

    public abstract bool HasNextChunk();

    public abstract TrackChunk GetNextChunk();

    public ObstacleGroupData[] GetObstacles()
    {
        return obstacles;
    }

    public BuildGroupData[] GetBuilds()
    {
        return builds;
    }
}
