using UnityEngine;

/// <summary>
/// The player's skills as the bullets see them: whether the light-bullet skill is on, and the bullet it shoots instead.
/// </summary>
public class SkillManager : MonoBehaviour
{
    public static SkillManager Instance;

    public bool isLightEffect;
    public GameObject bulletEffect;

    void Awake()
    {
        Instance = this;
    }
}
