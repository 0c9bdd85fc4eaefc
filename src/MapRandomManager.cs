/*
 * Unity component holding a GameObject array assigned in the Inspector.
 */
using UnityEngine;


public class MapRandomManager : MonoBehaviour {
	public GameObject[] mapRandomList;
}
