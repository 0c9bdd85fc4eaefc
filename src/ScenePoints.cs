/*
 * Serializable data that pairs a scene name and speed with an array of point transforms.
 */
using UnityEngine;

[System.Serializable]
public class ScenePoints {
	
	public string SceneName;
	public float Speed;
	public Transform[] Points;
	
}
