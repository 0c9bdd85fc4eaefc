using UnityEngine;

/// <summary>
/// The player's model: what it rides, the gun it holds when shooting, and the animator controller it moves with
/// (running on the street, rowing on the river); an AnimatorEvent of its character sets the trigger of that name.
/// </summary>
public class CharacterModelControl : MonoBehaviour
{
    public CharacterControl character;
    public Animator animator;
    public RuntimeAnimatorController normalController;
    public RuntimeAnimatorController riverController;
    public GameObject gun;
    // The equipment the model wears in a game.
    public EquipModeInfo equipModeInfo = new EquipModeInfo();

    // The animator under the name the victory plays its states through.
    public Animator aniControl { get { return animator; } }

    void OnEnable()
    {
        GameEventDispatcher.addListener(AnimatorEvent.Name, OnAnimatorEvent);
    }

    void OnDisable()
    {
        GameEventDispatcher.removeListener(AnimatorEvent.Name, OnAnimatorEvent);
    }

    void OnAnimatorEvent(object sender, GameEvent evt)
    {
        if (sender == (object)character)
            animator.SetTrigger(((AnimatorEvent)evt).eventType.ToString());
    }

    public void Ride(bool isRide)
    {
        character.isRide = isRide;
    }

    public void SetNormalController(bool showGun)
    {
        animator.runtimeAnimatorController = normalController;
        gun.SetActive(showGun);
    }

    // The tutorial's equipment is taken: the model holds it.
    public void PutOnEquipInTutorial()
    {
        gun.SetActive(true);
        HowinLog.Log("CharacterModelControl: the tutorial's equipment taken, the gun shown");
    }

    public void HideGun()
    {
        gun.SetActive(false);
    }

    public void SetRiverController()
    {
        animator.runtimeAnimatorController = riverController;
    }
}
