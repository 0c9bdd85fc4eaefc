using UnityEngine;

/// <summary>
/// The effect of a coin dropped by an enemy: shown where the coin drops.
/// </summary>
public class CoinFlyEffect : MonoBehaviour
{
    public GameObject effect;

    public void ShowCoinEffect(Vector3 position)
    {
        effect.transform.position = position;
        effect.SetActive(true);
    }
}
