/*
 * Relays four parameterless calls to the CarrotBoss among this object's parents, looking it up on
 * every call; the methods are private, so only name-based callers such as Unity animation events
 * can reach them.
 */
using UnityEngine;

public class CarrotBossCameraEvent : MonoBehaviour {

    private void PlayDeadEffect()
    {
        CarrotBoss boss = GetComponentInParent<CarrotBoss>();
        boss.PlayDeadEffect();
    }

    private void HideModel()
    {
        CarrotBoss boss = GetComponentInParent<CarrotBoss>();
        boss.HideModel();
    }

    private void PlayRecycleEffect()
    {
        CarrotBoss boss = GetComponentInParent<CarrotBoss>();
        boss.PlayRecycleEffect();
    }
    
    private void ShowTreasure()
    {
        CarrotBoss boss = GetComponentInParent<CarrotBoss>();
        boss.ShowTreasure();
    }
}
