/*
 * Sets up the SDK and log-sender components on this object. Awake publishes the static instance
 * and makes a payment result start initialisation with an empty UI interface. Initialisation keeps
 * any UI interface already set and survives scene loads.
 */
using UnityEngine;

[RequireComponent(typeof(AldeniaSDK))]

[RequireComponent(typeof(LogSender))]

public class AldeniaManager : MonoBehaviour
{
	public AldeniaSDK aldeniaSDK;
    public static AldeniaManager instance;
    public LogSender logSender;

    public bool isLandscape = false;
    public UIInf mUIInf;
    
    void Awake()
	{
		instance = this;
        PaymentManager.onResult = loadPayLoadResult;
    }

    private void loadPayLoadResult()
    {
        InitAldeniaManager(new EmptyGameDataInf());
    }

    public void InitAldeniaManager(UIInf inf)
    {
        // A UI interface registered earlier is not overwritten by the one passed here.
        if (mUIInf == null)
        {
            mUIInf = inf;
        }
        DontDestroyOnLoad(gameObject);
       
        logSender = GetComponent<LogSender>();

        aldeniaSDK = GetComponent<AldeniaSDK>();
		
		//This must be run
        aldeniaSDK.initSDK();

        logSender.Initialize();
    }

    public void RegisterUIInf(UIInf inf)
    {
        mUIInf = inf;
    }
}
