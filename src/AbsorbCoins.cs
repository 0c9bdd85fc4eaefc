/*
 * Unity component that exposes one integer setting, activeDis, to the Inspector.
 */
using UnityEngine;

public class AbsorbCoins : MonoBehaviour {
	public int activeDis;
}
