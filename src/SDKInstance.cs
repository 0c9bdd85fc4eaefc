/*
 * Base wrapper for a platform SDK whose virtual hooks mostly do nothing or return false. Rank and
 * exit calls go to the AldeniaManager and PaymentManager singletons. Init must run before
 * mJavaClass is read, because only Init fills the Java class handle.
 */
using UnityEngine;

public class SDKInstance
{
    protected AndroidJavaClass _mJavaClass;
    public virtual void Init()
    {
        // Depends on AldeniaManager.instance and its aldeniaSDK already existing when Init is
        // called.
        _mJavaClass = AldeniaManager.instance.aldeniaSDK.GetSDKJavaClass();
    }
    public AndroidJavaClass mJavaClass
    {
        get
        {
            return _mJavaClass;
        }
        set
        {
            _mJavaClass = value;
        }
    }

    public virtual void pay(int cash, int number, string props, int source = 1)
    {
    }
    public virtual void buy(string name, int number, string coinType, int coin)
    {
    }
    public virtual void Login()
    {
    }

    /// <summary>
    /// Opens the panel at index 0 only when mUIInf is set, yet returns false either way.
    /// </summary>
    public virtual bool ShowRank(string defaultPanelName = "RankUI")
    {
        if (AldeniaManager.instance.mUIInf != null)
        {
            AldeniaManager.instance.mUIInf.ShowPanel(defaultPanelName, 0);
        }
        return false;
    }
    public virtual void SubmitScore(int score)
    {
        AldeniaManager.instance.aldeniaSDK.addRankData(score);
    }

    public virtual void ExitGame()
    {
        // Exit goes through the payment SDK, not the Java class set in Init.
        PaymentManager.instance.paymentSdk.exitGame();
    }

    public virtual bool ShowInitBanner(bool show)
    {
        return false;
    }

    public virtual bool ShowAD()
    {
        return false;
    }

    public virtual void OnGamePause()
    {

    }

    public virtual bool ShowBannerAd(bool isShow)
    {
        return false;
    }

    public virtual bool ShowInterstitialAd(bool isShow)
    {
        return false;
    }
}
