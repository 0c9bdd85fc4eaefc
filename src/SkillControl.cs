using UnityEngine;

/// <summary>
/// The character's flight (an eagle's lift): the model's height over the road, rising to the target height while
/// isFlyUp is set.
/// </summary>
public class SkillControl : MonoBehaviour
{
    public float flyHeight;
    public float targetFlyHeight;
    public bool isFlyUp;
    // How fast the model rises (units a second).
    public float flySpeed = 10f;

    void Update()
    {
        if (!isFlyUp)
            return;
        flyHeight = Mathf.MoveTowards(flyHeight, targetFlyHeight, flySpeed * Time.deltaTime);
        Vector3 pos = transform.localPosition;
        pos.y = flyHeight;
        transform.localPosition = pos;
        isFlyUp = flyHeight != targetFlyHeight;
        if (!isFlyUp)
            HowinLog.Log("SkillControl: lifted to " + flyHeight);
    }
}
