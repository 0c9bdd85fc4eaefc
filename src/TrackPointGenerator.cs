using UnityEngine;

/// <summary>
/// Makes a track's cross-section at a waypoint: a straight one runs flat from the left edge to the right edge.
/// </summary>
public class TrackPointGenerator
{
    /// <summary>
    /// The edge points, left then right, of a road halfWidth wide on each side of the waypoint.
    /// </summary>
    public Vector3[] GeneratePoints(Vector3 position, Quaternion rotation, float halfWidth)
    {
        Vector3 side = rotation * Vector3.right * halfWidth;
        return new Vector3[] { position - side, position + side };
    }
}
