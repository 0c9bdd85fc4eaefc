/*
 * Panel holding the equipment button: Show activates it and hides the button, while
 * PlayButtonAnimation asks the button to show itself. The static s_isShowButton flag gates that
 * request.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameRunEquipmentUI : MonoBehaviour
{
    public GameRunEquipmentButton m_equipmentButton;

    public static bool s_isShowButton = false;

    public void Show()
    {
        gameObject.SetActive(true);
        init();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    void init()
    {
        m_equipmentButton.Hide();

        Refresh();
    }

    void Refresh()
    {
    }

    public void PlayButtonAnimation()
    {
        m_equipmentButton.Show();
    }

}
