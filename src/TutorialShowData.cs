using System;
using UnityEngine;

/// <summary>
/// The saved tutorial zone of an obstacle plan (TutorialShow, through ObstacleGroupTransition): its place, its trigger
/// sphere and its gesture, kept as an int.
/// </summary>
[Serializable]
public class TutorialShowData
{
    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.identity;
    public Vector3 localScale = Vector3.one;
    public float radius;
    public Vector3 center;
    public int type;
}
