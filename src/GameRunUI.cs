using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The screen shown during a run, with its parts: the tips, the boss's blood, the river fish, the prop timer, the pet
/// skill and the weapon offer, and the level's result at the end.
/// </summary>
public class GameRunUI : MonoBehaviour
{
    public const string c_name = "GameRunUI";
    public static GameRunUI instance;

    public GameRunTipsUI m_tipsUI;
    public GameRunBossUI m_bossUI;
    // The river fish part.
    public GameRunFishUI m_fishUI;
    public GameRunPropUI m_propUI;
    public GameRunSkillUI m_skillUI;
    public GameRunEquipmentUI m_equipmentUI;
    public Text m_textFinish;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Shows the screen for a new run: no boss, the pet's skill ready, and the weapon offer once if a weapon is on offer.
    /// </summary>
    public static void Show()
    {
        GameHelper.ShowPanelPoor(UIManager.instance, c_name);
        instance.m_bossUI.gameObject.SetActive(false);
        instance.m_textFinish.gameObject.SetActive(false);
        instance.m_skillUI.init();
        GameRunEquipmentUI.s_isShowButton = true;
        instance.m_equipmentUI.Show();
        instance.m_equipmentUI.PlayButtonAnimation();
    }

    public static void Hide()
    {
        GameHelper.HidePanelPoor(UIManager.instance, c_name, false);
    }

    /// <summary>
    /// Pauses the run and hides the screen, then calls back (to open a window over it); nothing when no run goes on.
    /// </summary>
    public void Pause(CallBack_Void callback)
    {
        if (!LTUIInterface.instance.PauseGame())
            return;
        SetState(false);
        callback();
    }

    /// <summary>
    /// Shows the screen again (true) once a window over it is closed, or hides it.
    /// </summary>
    public void SetState(bool isShow)
    {
        gameObject.SetActive(isShow);
    }

    public void ShowFinish(bool isComplete)
    {
        m_textFinish.gameObject.SetActive(true);
        m_textFinish.text = isComplete ? "关卡完成!" : "关卡失败";
    }
}
