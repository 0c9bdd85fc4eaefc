using System;
using UnityEngine;

/// <summary>
/// A piece of track given by its waypoints in its own space (the first at its start). Init fills the interpolated
/// waypoints, `resolution` steps between two waypoints, which the road builder turns into the ground's path.
/// </summary>
[Serializable]
public class TrackChunk
{
    public TrackWaypoint[] waypoints = new TrackWaypoint[0];
    public TrackMaterialType trackType;

    [NonSerialized]
    public Segment segment;
    [NonSerialized]
    public TrackWaypoint[] interpolatedWaypoints;

    public TrackWaypoint startPosition { get { return waypoints[0]; } }

    public void Init(int resolution)
    {
        resolution = Mathf.Max(1, resolution);
        interpolatedWaypoints = new TrackWaypoint[(waypoints.Length - 1) * resolution + 1];
        for (int i = 0; i < waypoints.Length - 1; i++)
        {
            for (int step = 0; step < resolution; step++)
            {
                float t = (float)step / resolution;
                interpolatedWaypoints[i * resolution + step] = new TrackWaypoint(
                    Vector3.Lerp(waypoints[i].position, waypoints[i + 1].position, t),
                    Quaternion.Slerp(waypoints[i].rotation, waypoints[i + 1].rotation, t));
            }
        }
        TrackWaypoint last = waypoints[waypoints.Length - 1];
        interpolatedWaypoints[interpolatedWaypoints.Length - 1] = new TrackWaypoint(last.position, last.rotation);
    }

    /// <summary>
    /// A copy of the chunk's end point in the chunk's space: the next chunk starts there.
    /// </summary>
    public TrackWaypoint LastWaypoint()
    {
        TrackWaypoint last = interpolatedWaypoints[interpolatedWaypoints.Length - 1];
        return new TrackWaypoint(last.position, last.rotation);
    }
}
