/*
 * Serializable record of start and end points, two directions, a percent and an id.
 */
using UnityEngine;
using Howin;
using System;

[Serializable]
public class TrackInfo
{
    public Vector3 start;
    public Vector3 end;
    public Vector3 direct;
    public Vector3 nextDirect;
    public float percent;
    public int id;
}
