/*
 * When the player object enters, it raises the target fly height by height above flyHeight, and
 * starts flying up only if riding with driverId 0.
 */
using UnityEngine;

public class EagleTrigger : MonoBehaviour {

	public float height;

	void OnTriggerEnter(Collider collider)
	{
		if(collider.CompareTag("Player") && collider.name.Equals("Player"))
		{
			PlayerControl.Instance.skillControl.targetFlyHeight = PlayerControl.Instance.skillControl.flyHeight + height;
			if(PlayerControl.Instance.character.isRide && PlayerControl.Instance.shipsContrl.driverId == 0)
			{
				PlayerControl.Instance.skillControl.isFlyUp = true;
			}
		}
	}
}
