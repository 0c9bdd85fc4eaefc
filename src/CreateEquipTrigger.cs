/*
 * Spawns an equipment model as a child of this trigger when it is enabled on an equip road. When
 * the player touches it, the model is removed, the equipment is put on the player and an
 * EquipCreatedEvent is sent. Disabling the trigger removes any model still present.
 */
using UnityEngine;

public class CreateEquipTrigger : MonoBehaviour {

	GameObject equip;

	void OnEnable(){
		if(GroundManager.instance.isEquipRoad && equip == null)
		{
			long _equipID = PlayerControl.Instance.characterModelCtrl.equipModeInfo.equip_Game[0].equipId;
			// The resource index is the equip id plus one, so id 0 loads "Equipment_1".
			GameObject equipment = Resources.Load("Equipment/Equipment_" + (_equipID + 1), typeof(GameObject)) as GameObject;
			equip = GameObject.Instantiate(equipment);
			equip.transform.parent = this.transform;
			equip.transform.localPosition = new Vector3(0, -2.5f, 0);
			equip.transform.localRotation = Quaternion.identity;
			equip.transform.localScale = Vector3.one * 3;
			equip.SetActive(true);
		}
	}

	void OnTriggerEnter(Collider collider){
		if(collider.CompareTag("Player")){
			if(equip != null)
			{
				GameObject.Destroy(equip);
				equip = null;
				PlayerControl.Instance.characterModelCtrl.PutOnEquipInTutorial();
				GameEventDispatcher.dispatcherEvent(null, new EquipCreatedEvent(PlayerControl.Instance.character.isRide));
			}
		}
	}

	void OnDisable(){
		if(equip != null){
			GameObject.Destroy(equip);
			equip = null;
		}
	}
}
