using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A countdown on the run screen: the whole seconds left, shown while there are any.
/// </summary>
public class GameRunPropTips : MonoBehaviour
{
    public Text m_textTime;

    public void RefreshTime(float seconds)
    {
        gameObject.SetActive(seconds > 0f);
        m_textTime.text = Mathf.CeilToInt(seconds).ToString();
    }
}
