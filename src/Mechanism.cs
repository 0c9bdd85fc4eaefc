/*
 * Unity component holding a model GameObject and an Animation reference.
 */
using UnityEngine;

public class Mechanism : MonoBehaviour {
	public GameObject model;
	public Animation ani;
}
