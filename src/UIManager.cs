using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's UI: the panels (views under Resources/UI, made on first use and kept under this object, the last shown on
/// top), the alert tip and the note panel. It is the UI the publisher SDK shows its panels through.
/// </summary>
public class UIManager : MonoBehaviour, UIInf
{
    public static UIManager instance;

    const string PANEL_FOLDER = "UI/";
    const string ALERT_TIP = "AlertTip";
    const float ALERT_TIP_TIME = 2f;
    private Dictionary<string, GameObject> m_panels = new Dictionary<string, GameObject>();

    void Awake()
    {
        instance = this;
        AldeniaManager.instance.RegisterUIInf(this);
    }

    /// <summary>
    /// The panel, made on first use; null when there is no such view.
    /// </summary>
    public GameObject getPanel(string panelName)
    {
        GameObject panel;
        if (!m_panels.TryGetValue(panelName, out panel) || panel == null)
        {
            GameObject prefab = Resources.Load<GameObject>(PANEL_FOLDER + panelName);
            if (prefab == null)
            {
                HowinLog.Error("UIManager: no panel " + panelName);
                return null;
            }
            panel = Instantiate(prefab, transform);
            panel.name = panelName;
            m_panels[panelName] = panel;
        }
        return panel;
    }

    /// <summary>
    /// Shows the panel on top of the others; depth is not used (panels lie in the order they are shown).
    /// </summary>
    public void ShowPanel(string panelName, int depth = 0)
    {
        GameObject panel = getPanel(panelName);
        if (panel == null) return;
        panel.SetActive(true);
        panel.transform.SetAsLastSibling();
    }

    public void HidePanel(string panelName, bool isDestroy)
    {
        GameObject panel;
        if (!m_panels.TryGetValue(panelName, out panel) || panel == null) return;
        panel.SetActive(false);
        if (isDestroy)
        {
            m_panels.Remove(panelName);
            Destroy(panel);
        }
    }

    /// <summary>
    /// Shows the message in the alert tip for a while.
    /// </summary>
    public void ShowAlertTip(string message)
    {
        ShowPanel(ALERT_TIP);
        getPanel(ALERT_TIP).GetComponentInChildren<Text>().text = message;
        CancelInvoke("HideAlertTip");
        Invoke("HideAlertTip", ALERT_TIP_TIME);
    }

    void HideAlertTip()
    {
        HidePanel(ALERT_TIP, false);
    }

    /// <summary>
    /// Tells the player why a request of the SDK's could not be served.
    /// </summary>
    public void showNotePanel(NOTE_FROM from, NOTE_REASON reason, string data = "")
    {
        NoticeUI.Show(from + ": " + reason + " " + data, null);
    }
}
