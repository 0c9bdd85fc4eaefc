/*
 * Carries camera adjustment values under the string in Name; each of the two constructors fills a
 * different subset of the fields.
 */
using Hello.Framework;
using UnityEngine;

public class ChangeCameraAttriEvent : GameEvent
{
    public const string Name = "CHANGE_CAMERA_ATTRI_EVT";

    public float shiftAngle;

    public Vector3 delta;

    public float heightMulti;

    public float distanceMulti;

    public float lookHeight;

    /// <summary>
    /// Sets only shiftAngle and delta, so heightMulti, distanceMulti and lookHeight keep their
    /// default of zero.
    /// </summary>
    public ChangeCameraAttriEvent(float shiftAngle, Vector3 delta) : base("CHANGE_CAMERA_ATTRI_EVT")
    {
        this.shiftAngle = shiftAngle;
        this.delta = delta;
    }

    /// <summary>
    /// Sets the multipliers and look height instead, so delta stays Vector3.zero.
    /// </summary>
    public ChangeCameraAttriEvent(float shiftAngle, float heightMulti, float distanceMulti, float lookHeight = 0f) : base("CHANGE_CAMERA_ATTRI_EVT")
    {
        this.shiftAngle = shiftAngle;
        this.heightMulti = heightMulti;
        this.distanceMulti = distanceMulti;
        this.lookHeight = lookHeight;
    }
}
