/*
 * Any collider entering the trigger asks AssetManager to load ground groundId.
 */
using UnityEngine;

public class LoadingGroundTrigger : MonoBehaviour {
	public int groundId = 1;

	void OnTriggerEnter()
	{
		AssetManager.instance.LoadNewGround(groundId);
	}
}
