/*
 * Posts a single step log to a server and then removes its own GameObject. startSendLog launches
 * doSendStepLogMsg, which fills a form with the step, device identifier, device model and app id.
 * It keeps the request in the www field that getLoadPecent polls, waits for the reply, logs the
 * error or the text, and finally calls destroyThis.
 */
using UnityEngine;
using System.Collections;

public class NetLoader : MonoBehaviour
{
    private string msgSendURL = "http://logs.example:8100/game/addAppLog";

    private string petModelPath = "http://assets.example/u3d";


    WWW www;


    void Awake()
    {
        // Kept across scene loads so a pending post is not dropped when the scene changes.
        DontDestroyOnLoad(gameObject);
    }


    public float getLoadPecent()
    {
        if (www != null)
        {
            // A failed request reports 0 rather than its last progress.
            if (www.error != null)
                return 0;

            return www.progress;
        }

        return 0;
    }
    public void startSendLog(int step)
    {
        // The coroutine is started by its name as a string, so renaming doSendStepLogMsg means
        // changing this literal too.
        StartCoroutine("doSendStepLogMsg", step);
    }
    IEnumerator doSendStepLogMsg(int step)
    {

        WWWForm form = new WWWForm();
        form.AddField("type", step);
        form.AddField("imei", SystemInfo.deviceUniqueIdentifier.ToString());
        form.AddField("name", SystemInfo.deviceModel.ToString());
        form.AddField("app_id", "YOUR_APP_ID");
        if (Application.platform == RuntimePlatform.Android)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                // The package name is only logged here and is never added to the form.
                string pkgName = jo.Call<string>("getPackageName");
                Debug.Log("pkgName : " + pkgName);
            }
        }

        www = new WWW(msgSendURL, form);

        yield return www;
        if (www.error != null)
            Debug.Log(www.error);
        else
            Debug.Log(www.text);
        Debug.Log("sendLogOver" + step);
        destroyThis();
    }

    void OnDestroy()
    {
    }

	public void destroyThis ()
	{
		Destroy (this.gameObject);
	}
}
