/*
 * Offers one equipment entry, picked at random from GameHelper.getListAvailableUnlock, on a button
 * that Show reveals only while the shared GameRunEquipmentUI.s_isShowButton flag is set. Clicking
 * pauses the run and then opens the UIStrenthen panel for that entry; both panel callbacks resume
 * the game and restore the run UI.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;

public class GameRunEquipmentButton : MonoBehaviour
{
    private IPayData m_payData;
    public Image m_imageItem;

    public void Show()
    {
        if (GameRunEquipmentUI.s_isShowButton)
        {
            List<IPayData> listAvailable = GameHelper.getListAvailableUnlock(EquipmentManage.instance);
            if (listAvailable.Count > 0)
            {
                // Integer Random.Range excludes the maximum, so with 3 entries the index is 0, 1
                // or 2.
                m_payData = listAvailable[Random.Range(0, listAvailable.Count)];
                gameObject.SetActive(true);
                GameHelper.SetSpriteCustom(m_imageItem, m_payData.Iitem.spriteName);
                DOTweenAnimation[] animations = gameObject.GetComponentsInChildren<DOTweenAnimation>();
                for (int i = 0; i < animations.Length; i++)
                {
                    DOTweenAnimation ani = animations[i];
                    ani.DORestart(false);
                }
            }
        }
        // Cleared even when nothing was shown, so each setting of the flag allows one attempt.
        GameRunEquipmentUI.s_isShowButton = false;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void OnClickBuy()
    {
        GameRunUI.instance.Pause(() =>
        {
            AldeniaManager.instance.logSender.SendPageLog(false, "运行界面", "左下角武器推送按钮", "");
            UIStrenthen.Show(PayPosCustom.GameRunWeaponButton, m_payData, callback_close, callback_bought);
        });
        
    }

    private void callback_close()
    {
        LTUIInterface.instance.ResumeGame();
        GameRunUI.instance.SetState(true);
        UIStrenthen.Hide();
    }

    private void callback_bought()
    {
        LTUIInterface.instance.ResumeGame();
        GameRunUI.instance.SetState(true);
    }

}
