using UnityEngine;

/// <summary>
/// The player's model: what it rides, the gun it holds when shooting, and the animator controller it moves with
/// (running on the street, rowing on the river).
/// </summary>
public class CharacterModelControl : MonoBehaviour
{
    public CharacterControl character;
    public Animator animator;
    public RuntimeAnimatorController normalController;
    public RuntimeAnimatorController riverController;
    public GameObject gun;

    public void Ride(bool isRide)
    {
        character.isRide = isRide;
    }

    public void SetNormalController(bool showGun)
    {
        animator.runtimeAnimatorController = normalController;
        gun.SetActive(showGun);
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
