/*
 * Serializable array of node transforms that can be set in the Inspector.
 */
using UnityEngine;
using Howin;

[System.Serializable]
public class GroundTrackNode
{
    public Transform[] nodes;
}
