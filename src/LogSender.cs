using UnityEngine;

/// <summary>
/// The analytics log on the AldeniaManager object: pay intents and page visits, written to the game's log.
/// </summary>
public class LogSender : MonoBehaviour
{
    private bool initialized;

    public void Initialize()
    {
        initialized = true;
    }

    /// <summary>
    /// Records that the player set out to pay: why, for which item and level, from where (value: -1 from every caller).
    /// </summary>
    public static void SaveIntentPayInfo(PayReason reason, int itemId, int level, int value, PayPos pos, string extra)
    {
        Debug.Log("pay intent: " + reason + "_" + itemId + "_" + level + "_" + value + "_" + pos + "_" + extra);
    }

    /// <summary>
    /// Records a press of a page's button; ignored until Initialize. The flag the callers pass (false in every call)
    /// changes nothing here.
    /// </summary>
    public void SendPageLog(bool flag, string page, string button, string extra)
    {
        if (initialized)
        {
            Debug.Log("page log: " + page + "/" + button + " " + extra);
        }
    }
}
