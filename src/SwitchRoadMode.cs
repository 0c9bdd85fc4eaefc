/*
 * Runs when an object both named and tagged "Player" enters this trigger, and moves the player,
 * level state, cats, boat and fish into the mode set by roadType. 射击模式 turns the level into Enemy
 * and shows both cats. Any other mode undoes that, but only if the level is currently Enemy. 河流模式
 * builds the boat and river controls, while the other modes hide them.
 */
using UnityEngine;

public class SwitchRoadMode : MonoBehaviour 
{
    public RoadType roadType = RoadType.街道模式;

    void OnTriggerEnter(Collider collider)
    {
        // Both checks must pass, so another collider that is only tagged "Player" does not switch
        // modes.
        if (collider.name == "Player" && collider.CompareTag("Player"))
        {
			PlayerControl.Instance.characterModelCtrl.Ride (roadType == RoadType.河流模式);
            switch (roadType)
            {
                case RoadType.射击模式:
                    // preType is saved only here and restored only when leaving Enemy; a second
                    // shooting zone in a row keeps it.
                    if (LevelModelManager.Instance.type != LevelType.Enemy)
                        LevelModelManager.Instance.preType = LevelModelManager.Instance.type;
                    LevelModelManager.Instance.type = LevelType.Enemy;
                    CatFollowManager.instance.cat1.SetActive(true);
                    CatFollowManager.instance.cat2.SetActive(true);
                    PlayerControl.Instance.characterModelCtrl.SetNormalController(true);
							
                    break;
                default:
                    // Entering one non-shooting zone after another changes nothing here, because
                    // the level type is not Enemy.
                    if (LevelModelManager.Instance.type == LevelType.Enemy)
                    {
						LevelModelManager.Instance.type = LevelModelManager.Instance.preType;
						CatFollowManager.instance.cat1.SetActive(false);
						CatFollowManager.instance.cat2.SetActive(false);
						PlayerControl.Instance.characterModelCtrl.HideGun ();
                    }

                    break;
            }
            if (roadType != RoadType.河流模式)
            {
				PlayerControl.Instance.shipsContrl.HideCoat();
                    if (GameRunUI.instance)
                        GameRunUI.instance.m_fishUI.Hide();

            }
            else
            {
                PlayerControl.Instance.shipsContrl.CreateCoat(false);
				PlayerControl.Instance.characterModelCtrl.SetRiverController ();
            }
			// Direction keys work only in 街道模式; in the other two modes trackId is reset to 0.
			PlayerControl.Instance.isDirKey = roadType == RoadType.街道模式;
			if (!PlayerControl.Instance.isDirKey) {
				PlayerControl.Instance.character.trackId = 0;
			}
                 // The fish prefab is shown only in 河流模式, and is skipped when it is not set.
                 if(GameControl.instance.fishPrefab!=null)  GameControl.instance.fishPrefab.SetActive(roadType == RoadType.河流模式);
            HowinLog.Log("SwitchRoadMode: " + roadType + (CatFollowManager.instance.cat1.activeSelf ? ", the cats come in" : ""));
        }
    }
    public enum RoadType
    {
        街道模式=0,
        河流模式,
        射击模式
    }
}
