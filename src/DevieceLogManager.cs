using UnityEngine;

/// <summary>
/// The device step log: each loading step reached is posted once to the log server by a NetLoader of its own.
/// </summary>
public class DevieceLogManager : MonoBehaviour
{
    public static DevieceLogManager instance;

    void Awake()
    {
        instance = this;
    }

    public void sendStepLog(CheckPointStep step)
    {
        NetLoader loader = new GameObject("NetLoader").AddComponent<NetLoader>();
        loader.startSendLog((int)step);
    }
}
