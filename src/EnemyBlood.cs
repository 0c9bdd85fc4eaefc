/*
 * Drives an enemy health bar by scaling the blood object's x axis to curValue / MaxValue whenever
 * the value drops, and hides the level label's parent at zero. OnEnable refills the bar so it can
 * be reused.
 */
using UnityEngine;

public class EnemyBlood : MonoBehaviour
{
    public GameObject blood;
    public float MaxValue;
    public float curValue;

    private float preValue;

    public float bloodReduceSpeed = 0.5f;

    public TextMesh enemy_level;

    bool startblood = true;

    void Start()
    {

    }

    void Update()
    {
        // Only decreases are redrawn; for example, MaxValue 100 and curValue 25 give an x scale of
        // 0.25.
        if (curValue < preValue)
        {
            if (curValue == 0)
            {
                if (enemy_level != null)
                    enemy_level.transform.parent.gameObject.SetActive(false);
            }
            preValue = curValue;
            float scale = curValue / MaxValue;
            blood.transform.localScale = new Vector3(scale, 1f, 1f);
        }
    }

    public void setReduceSpeed(float speed)
    {
        bloodReduceSpeed = speed;
    }

    void OnEnable()
    {
        if (startblood)
        {
            // The first enable keeps the bar's initial scale; later enables reset it to full.
            startblood = false;//第一次不减血
        }
        else
        {
            blood.transform.localScale = Vector3.one;
        }

        if (enemy_level != null)
        {
            enemy_level.transform.parent.gameObject.SetActive(true);
            enemy_level.text = "" + 1;
        }
        preValue = MaxValue;
        curValue = MaxValue;
    }
}
