using UnityEngine;

/// <summary>
/// The boat (the coat) the player rides on the river.
/// </summary>
public class ShipsControl : MonoBehaviour
{
    public GameObject coat;
    // The driver rowing the boat (0: the player's own).
    public int driverId;

    // Shows the boat under the player. The flag's meaning is not known: its one caller passes false.
    public void CreateCoat(bool flag)
    {
        coat.SetActive(true);
    }

    // No fish can be shot from the boat now (a fish bonus round may not start): the boat is not out.
    public bool ShootFishStop()
    {
        return !coat.activeSelf;
    }

    public void HideCoat()
    {
        coat.SetActive(false);
    }
}
