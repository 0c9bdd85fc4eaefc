using UnityEngine;

/// <summary>
/// The boat (the coat) the player rides on the river.
/// </summary>
public class ShipsControl : MonoBehaviour
{
    public GameObject coat;

    // Shows the boat under the player. The flag's meaning is not known: its one caller passes false.
    public void CreateCoat(bool flag)
    {
        coat.SetActive(true);
    }

    public void HideCoat()
    {
        coat.SetActive(false);
    }
}
