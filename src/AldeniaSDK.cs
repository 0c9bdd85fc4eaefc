using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The publisher SDK's glue on the AldeniaManager object: starts the SDK's Java class on Android, holds the store adapter
/// (SDKInstance) and the local rank data, best score first.
/// </summary>
public class AldeniaSDK : MonoBehaviour
{
    public SDKInstance sdkInstance;
    public List<int> rankData = new List<int>();

    private AndroidJavaClass mJavaClass;

    public void initSDK()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            mJavaClass = new AndroidJavaClass("com.aldenia.sdk.AldeniaGameSdk");
            using (AndroidJavaClass actClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject actObj = actClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                mJavaClass.CallStatic("init", actObj);
            }
        }
        sdkInstance = new SDKInstance();
        sdkInstance.Init();
    }

    /// <summary>
    /// Null off Android.
    /// </summary>
    public AndroidJavaClass GetSDKJavaClass()
    {
        return mJavaClass;
    }

    public void addRankData(int score)
    {
        rankData.Add(score);
        rankData.Sort((a, b) => b.CompareTo(a));
    }
}
