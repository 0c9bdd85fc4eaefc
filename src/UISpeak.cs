using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The story dialogue: tells a story of the story table a line at a time, each click showing the next, and calls back
/// when the last is closed. A story given a key is told once: the key is remembered.
/// </summary>
public class UISpeak : MonoBehaviour
{
    public const string c_name = "UISpeak";
    const string c_storyTable = "storyCfg";
    const string c_keyPrefix = "story_";
    static List<StoryConfig> s_stories;

    public Text m_text;
    private string[] m_lines;
    private int m_index;
    private CallBack_Void m_callback;

    public static void Show(int storyId, CallBack_Void callback, string key)
    {
        if (s_stories == null)
        {
            s_stories = new List<StoryConfig>();
            FileUtil.loadConfig(c_storyTable, ref s_stories, null);
        }
        StoryConfig story = s_stories.Find(s => s.storyID == storyId);
        if (story == null || (key != null && PlayerPrefs.GetInt(c_keyPrefix + key, 0) == 1))
        {
            if (callback != null)
                callback();
            return;
        }
        if (key != null)
            PlayerPrefs.SetInt(c_keyPrefix + key, 1);
        GameHelper.ShowPanelPoor(UIManager.instance, c_name);
        UISpeak speak = UIManager.instance.getPanel(c_name).GetComponent<UISpeak>();
        speak.m_lines = story.lines;
        speak.m_index = 0;
        speak.m_callback = callback;
        speak.Refresh();
    }

    void Refresh()
    {
        m_text.text = m_lines[m_index];
        HowinLog.Log("UISpeak: " + m_text.text);
    }

    public void OnClickNext()
    {
        if (++m_index < m_lines.Length)
        {
            Refresh();
            return;
        }
        GameHelper.HidePanelPoor(UIManager.instance, c_name, false);
        CallBack_Void callback = m_callback;
        m_callback = null;
        if (callback != null)
            callback();
    }
}
