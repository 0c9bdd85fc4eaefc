using System;
using UnityEngine;

/// <summary>
/// The saved story zone of an obstacle plan (StoryControl, through ObstacleGroupTransition): its place, its trigger box
/// and the story it tells.
/// </summary>
[Serializable]
public class StoryControlData
{
    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.identity;
    public Vector3 localScale = Vector3.one;
    public Vector3 center;
    public Vector3 size;
    public int storyID;
}
