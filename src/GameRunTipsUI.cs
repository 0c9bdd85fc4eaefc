using UnityEngine;

/// <summary>
/// The run screen's tips, each shown at a screen point for a while: the numbers flying off hit enemies (crits in their
/// own style), the tip that a boss took no damage, and the marker of a tap.
/// </summary>
public class GameRunTipsUI : MonoBehaviour
{
    // The tips' templates (inactive): each tip is a copy of one.
    public GameRunEnemyText m_enemyText;
    public GameRunEnemyText m_critText;
    public GameObject m_bossNotDamage;
    public GameObject m_click;
    public float m_showTime = 1f;

    public void ShowNumberEnemy(int number, Vector3 screenPos)
    {
        ShowTip(m_enemyText.gameObject, screenPos, m_showTime).GetComponent<GameRunEnemyText>().init(number.ToString());
    }

    public void ShowNumberFlyingCrit(int number, Vector3 screenPos)
    {
        ShowTip(m_critText.gameObject, screenPos, m_showTime).GetComponent<GameRunEnemyText>().init(number.ToString());
    }

    public void PlayBossNotDamage(Vector3 screenPos)
    {
        ShowTip(m_bossNotDamage, screenPos, m_showTime);
    }

    public void ShowClick(Vector3 screenPos)
    {
        ShowTip(m_click, screenPos, m_showTime);
    }

    /// <summary>
    /// A copy of the template beside it, shown at the screen point and gone after the time.
    /// </summary>
    public static GameObject ShowTip(GameObject template, Vector3 screenPos, float time)
    {
        GameObject tip = Instantiate(template, template.transform.parent);
        tip.transform.position = screenPos;
        tip.SetActive(true);
        Destroy(tip, time);
        return tip;
    }
}
