using UnityEngine;

/// <summary>
/// A person of the opening cut-scene, who joins the game when it ends.
/// </summary>
public class HumansAnims : MonoBehaviour
{
    public humansState HumansState;
}
