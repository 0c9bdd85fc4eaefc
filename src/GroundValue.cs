/*
 * Unity component holding a Ground reference and a Transform, set in the Inspector.
 */
using UnityEngine;

public class GroundValue : MonoBehaviour { 
	public Ground ground;
	public Transform groundObj;
}
