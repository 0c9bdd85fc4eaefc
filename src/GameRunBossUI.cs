using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The boss's part of the run screen: its blood bar while it lives, and the finger that points at where to shoot it.
/// </summary>
public class GameRunBossUI : MonoBehaviour
{
    public Image m_imageBlood;
    public Text m_textBlood;
    public GameObject m_finger;
    private int m_maxHP;

    public void Show(int maxHP)
    {
        m_maxHP = maxHP;
        m_finger.SetActive(false);
        RefreshBlood(maxHP);
    }

    /// <summary>
    /// Shows the boss's blood left; the bar goes with the boss.
    /// </summary>
    public void RefreshBlood(int curHP)
    {
        m_imageBlood.fillAmount = m_maxHP > 0 ? Mathf.Clamp01((float)curHP / m_maxHP) : 0f;
        m_textBlood.text = Mathf.Max(curHP, 0) + "/" + m_maxHP;
        gameObject.SetActive(curHP > 0);
    }

    public void ShowBossFinger(bool show, Vector3 screenPos)
    {
        m_finger.SetActive(show);
        m_finger.transform.position = screenPos;
    }
}
