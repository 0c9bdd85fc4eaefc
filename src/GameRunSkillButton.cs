using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An in-run skill button: its icon, and its cooldown (m_time, counting down while the run goes on) drawn on its
/// cooldown image. An upgrade of an item reaches onLevelEvent.
/// </summary>
public abstract class GameRunSkillButton : MonoBehaviour
{
    public Image m_imageIcon;
    public Image m_imageCD;
    protected float m_time;

    public abstract void init(int itemID);
    public abstract bool isGet();
    protected abstract void RefreshIcon();
    protected abstract void RefreshProgressCD();
    public abstract void OnClickSkill();
    protected abstract void onLevelEvent(object sender, GameEvent evt);

    void OnEnable()
    {
        GameEventDispatcher.addListener(ItemUpgradeEvent.Name, onLevelEvent);
    }

    void OnDisable()
    {
        GameEventDispatcher.removeListener(ItemUpgradeEvent.Name, onLevelEvent);
    }

    void Update()
    {
        if (m_time > 0 && LTUIInterface.instance.IsGameRunState())
        {
            m_time = Mathf.Max(0, m_time - Time.deltaTime);
            RefreshProgressCD();
        }
    }

    public void Refresh()
    {
        RefreshIcon();
        RefreshProgressCD();
    }

    /// <summary>
    /// Uses the skill (the click has checked that a run goes on): the skill's event tells what it does for how long.
    /// </summary>
    protected bool useSkill(SkillV2 skill)
    {
        if (skill == null)
            return false;
        GameEventDispatcher.dispatcherEvent(this, new UsePetSkillEvent(skill.skillType, skill.duration));
        return true;
    }
}
