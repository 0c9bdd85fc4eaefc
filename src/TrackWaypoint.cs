using System;
using UnityEngine;

/// <summary>
/// One point of a track chunk: a position and rotation in the chunk's own space, and the frame of the chunk model
/// it was placed in (ModelPosition/ModelRotation, identity until the road builder sets them).
/// </summary>
[Serializable]
public class TrackWaypoint
{
    public Vector3 position;
    public Quaternion rotation = Quaternion.identity;

    Vector3 modelPosition = Vector3.zero;
    Quaternion modelRotation = Quaternion.identity;

    public Vector3 ModelPosition { get { return modelPosition; } set { modelPosition = value; } }
    public Quaternion ModelRotation { get { return modelRotation; } set { modelRotation = value; } }

    public Vector3 forward { get { return rotation * Vector3.forward; } }

    public TrackWaypoint() { }

    public TrackWaypoint(Vector3 position, Quaternion rotation)
    {
        this.position = position;
        this.rotation = rotation;
    }

    /// <summary>
    /// Moves the point into the frame at framePosition/frameRotation.
    /// </summary>
    public void Transform(Vector3 framePosition, Quaternion frameRotation)
    {
        position = frameRotation * position + framePosition;
        rotation = frameRotation * rotation;
    }
}
