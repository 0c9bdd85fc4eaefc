using System;
using UnityEngine;

/// <summary>
/// One decoration of a decoration plan: its model's name and its place on the road piece.
/// </summary>
[Serializable]
public class BuildData
{
    public string name;
    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.identity;
    public Vector3 localScale = Vector3.one;
}
