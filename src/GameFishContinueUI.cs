using UnityEngine;

/// <summary>
/// The fish chase's continue prompt, over the run once the shark has caught the boat: continuing uses a resurrection
/// (bought when the player has none, as a quick reborn is: pay config 3) and winds the chase back, closing gives it up.
/// The answer goes out as the "GameContinueFish" event.
/// </summary>
public class GameFishContinueUI : MonoBehaviour
{
    public const string c_name = "GameFishContinueUI";
    public const int c_payConfigId = 3;

    // The round asked about (a FishRewardType).
    public static void Show(int rewardType)
    {
        GameHelper.ShowPanelPoor(UIManager.instance, c_name);
        HowinLog.Log("GameFishContinueUI: continue the " + (FishRewardType)rewardType + "?");
    }

    public void OnClickContinue()
    {
        if (ItemManager.instance.UseItem(ItemIDCustom.Resurrect, 1))
            Answer(true);
        else
            PayLogicManager.dealBuy(PayConfigManager.getPayConfig(c_payConfigId), (int)ItemIDCustom.Resurrect, 1, (PayPos)PayPosCustom.死亡复活界面, delegate (bool result)
            {
                if (result)
                    OnClickContinue();
            });
    }

    public void OnClickClose()
    {
        Answer(false);
    }

    void Answer(bool isContinue)
    {
        GameHelper.HidePanelPoor(UIManager.instance, c_name, false);
        HowinLog.Log("GameFishContinueUI: " + (isContinue ? "continued" : "given up"));
        GameEventDispatcher.dispatcherEvent(this, new GameContinueFish(isContinue));
    }
}
