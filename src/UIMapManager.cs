using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The map screen, where a game is started from: a button for each level of the level table, which plays that level.
/// </summary>
public class UIMapManager : MonoBehaviour
{
    public const string c_name = "UIMap";
    public static UIMapManager instance;

    private bool m_hasLevels;

    void Awake()
    {
        instance = this;
    }

    public void ShowMap()
    {
        GameHelper.ShowPanelPoor(UIManager.instance, c_name);
        if (m_hasLevels)
            return;
        m_hasLevels = true;
        // The buttons are copies of the view's "Level" button, named "Level<id>".
        Transform template = UIManager.instance.getPanel(c_name).transform.Find("Level");
        foreach (LevelConfig level in LevelModelManager.Instance.levels)
        {
            Transform button = Instantiate(template, template.parent);
            button.name = "Level" + level.levelID;
            button.gameObject.SetActive(true);
            button.GetComponentInChildren<Text>().text = level.name;
            int levelId = level.levelID;
            button.GetComponent<Button>().onClick.AddListener(() => StartLevel(levelId));
        }
    }

    /// <summary>
    /// Leaves the map for the level.
    /// </summary>
    public void StartLevel(int levelId)
    {
        GameHelper.HidePanelPoor(UIManager.instance, c_name, false);
        LevelModelManager.Instance.SetLevel(levelId);
        GameControl.instance.PlayLevel();
    }
}
