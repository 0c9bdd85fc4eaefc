/*
 * Unity component that connects the game to an Android payment library through static calls on a
 * Java class, passing the current Unity activity where a call needs it. initPaymentSDK keeps the
 * object across scene loads and, on Android, creates the Java class and calls its onCreate. Most
 * other calls either rely on that class or return a default when it is absent. Off Android it
 * falls back: editor payments succeed through JavaInterface, the network reads as available, and
 * exit calls Application.Quit. It also holds the daily spending limit and passes iOS payment
 * results on to PaymentManager.
 */
using UnityEngine;

public class PaymentSDK : MonoBehaviour {
	private AndroidJavaClass mJavaClass = null;
	
	public bool isCM = false;
	public bool _isHaveInternet = false;
	
	/// <summary>
	/// Daily charge ceiling that checkLimit compares with today's total; it is 0 in the free
	/// version.
	/// </summary>
	public int limitPrice = 30;
	public bool isFreeVersion = false;
	
	// 获得计费价格
	public void getLimitPrice() {
		if (mJavaClass == null) {
			return;
		}
		using(AndroidJavaClass actClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		using(AndroidJavaObject actObj = actClass.GetStatic<AndroidJavaObject>("currentActivity")) 
		{
			string priceStr = mJavaClass.CallStatic<string>("getprice");
			// int.Parse throws if the returned string is not a whole number; the free version then
			// overrides the value with 0.
			limitPrice = int.Parse(priceStr);
			if (isFreeVersion)
				limitPrice = 0;
		}
	}
	
	public void getFreeVersion() {
		limitPrice = 0;
		isFreeVersion = true;
	}
	
	/// <summary>
	/// Returns true only the first time today's total reaches limitPrice while the saved flag is 0,
	/// and it sets the flag to 1 at that point. Example: limitPrice 30, a total of 30 and flag 0
	/// give true and set the flag; later calls give false.
	/// </summary>
	private bool checkLimit() {
		if (PaymentManager.instance.getChargePriceCountForToday() >= limitPrice) {
			if (isLimit == 0) {
				isLimit = 1; //强制计费开关
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Persisted through PlayerUtils under the key isLimit, with 0 passed as the default.
	/// </summary>
	public int isLimit{
		get {
			return PlayerUtils.GetInt("isLimit",0);
		}
		set {
			PlayerUtils.Save("isLimit",value);
		}
	}
	
	/// <summary>
	/// Must run before the Android calls below that use mJavaClass without a null check.
	/// </summary>
	public void initPaymentSDK() {
		DontDestroyOnLoad(gameObject);
		if (Application.platform == RuntimePlatform.Android) {
			mJavaClass = new AndroidJavaClass("com.aldenia.PaymentSdkV2.PaymentJoy");
			using(AndroidJavaClass actClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using(AndroidJavaObject actObj = actClass.GetStatic<AndroidJavaObject>("currentActivity")) 
			{
				mJavaClass.CallStatic("onCreate", actObj);
			}
		}
	}
	
	public void getIsCMUser() {
		if (Application.platform == RuntimePlatform.Android) {
			isCM = mJavaClass.CallStatic<bool>("isCMuser");
		}
	}
	
	public bool isHaveInternet
	{
	    get 
	    {
			// Off Android the network is always reported as available.
			if (Application.platform != RuntimePlatform.Android)
			{
				return true;
			}
			using(AndroidJavaClass actClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using(AndroidJavaObject actObj = actClass.GetStatic<AndroidJavaObject>("currentActivity")) 
			{
				return mJavaClass.CallStatic<bool>("IsHaveInternet",actObj);
			}
	    }
	}
	
	public void InitOperator() {
		if (Application.platform == RuntimePlatform.Android) {
			using(AndroidJavaClass actClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using(AndroidJavaObject actObj = actClass.GetStatic<AndroidJavaObject>("currentActivity")) 
			{
				mJavaClass.CallStatic("initOperator", actObj);
			}
		}
	}
	
	public void SetMobileNet(bool isOpen) {
		if (Application.platform == RuntimePlatform.Android) {
			using(AndroidJavaClass actClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using(AndroidJavaObject actObj = actClass.GetStatic<AndroidJavaObject>("currentActivity")) 
			{
				mJavaClass.CallStatic("setMobileNet", actObj, isOpen);
			}
		}
	}
	
	public void onPause() {
		if (Application.platform != RuntimePlatform.Android) {
			return;
		}
		// onPause, exitGame and startMoreGame create the Java class again before calling it.
		mJavaClass = new AndroidJavaClass("com.aldenia.PaymentSdkV2.PaymentJoy");
		using(AndroidJavaClass actClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		using(AndroidJavaObject actObj = actClass.GetStatic<AndroidJavaObject>("currentActivity")) 
		{
			mJavaClass.CallStatic("pause", actObj);
		}
	}
	
	// 调起SDK支付过程
	public void startPayment(int _chargeIndex) {
		Debug.LogError("startPayment__"+_chargeIndex+"__"+Application.platform+"__"+mJavaClass);
		// On Android the charge index goes to the library; in the Windows or macOS editor the
		// charge succeeds at once through JavaInterface; on other platforms nothing happens.
		if (Application.platform == RuntimePlatform.Android) {
			mJavaClass.CallStatic("doCharge",_chargeIndex);
		}
		else if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
		{
			JavaInterface.self.testSuccess(_chargeIndex);
		}
	}
	
	
	//	失败回调
	private void OnIOSPayFail(string message)
	{
		Debug.LogError("OnIOSPayFail___"+message);
		// PaymentManager first gets result code -1 with charge id and price both -1. The
		// registered iOS callback then gets the message; if none is registered, only an error is
		// logged.
		PaymentManager.instance.OnPayHandleResult(-1,-1,-1);
		if(PaymentManager.instance.mIOSCallback != null)
		{
			PaymentManager.instance.mIOSCallback.OnIOSPayFail(message);
		}
		else
		{
			Debug.LogError("设置IOS计费结果回调--PaymentManager.instance.RegisterIOSCallback");
		}
	}
	
	// 成功回调
	private void OnIOSPaySuccess(bool result,int chargeId,string productIdentifier)
	{
		// Success always reports code 1 with the charge id and price -1, then forwards the product
		// identifier to the registered callback.
		Debug.LogError("OnIOSPaySuccess"+chargeId);
		//计费过程回调接口--支付成功
		PaymentManager.instance.OnPayHandleResult(1,chargeId,-1);
		//设置计费结果回调--支付成功
		if(PaymentManager.instance.mIOSCallback != null)
		{
			PaymentManager.instance.mIOSCallback.OnIOSPaySuccess(chargeId,-1,productIdentifier);
		}
		else
		{
			Debug.LogError("设置IOS计费结果回调--PaymentManager.instance.RegisterIOSCallback");
		}
	}
	
	
	// 关闭游戏
	public void exitGame() {
		if (Application.platform == RuntimePlatform.Android) {
			mJavaClass = new AndroidJavaClass("com.aldenia.PaymentSdkV2.PaymentJoy");
			using(AndroidJavaClass actClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using(AndroidJavaObject actObj = actClass.GetStatic<AndroidJavaObject>("currentActivity")) 
			{
				mJavaClass.CallStatic("exitGame", actObj);
			}
		} else {
			Application.Quit();
		}
	}
	
	/// <summary>
	/// A missing Java class, or any exception from the call, yields false.
	/// </summary>
	public bool haveMoreGame()
	{
		try
		{
			if(mJavaClass == null)
				return false;
			return mJavaClass.CallStatic<bool>("haveMoreGame");
		}
		catch (System.Exception)
		{
			return false;
		}
	}
	/// <summary>
	/// Exceptions from creating or calling the Java class are caught and ignored.
	/// </summary>
	public void startMoreGame()
	{
		try
		{
			mJavaClass = new AndroidJavaClass("com.aldenia.PaymentSdkV2.PaymentJoy");
			using(AndroidJavaClass actClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using(AndroidJavaObject actObj = actClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				mJavaClass.CallStatic("startMoreGame", actObj);
			}
		}
		catch (System.Exception)
		{
		}
	}
	
	/// <summary>
	/// Without the Java class, music is reported as on.
	/// </summary>
	public bool isMusic() {
		if (mJavaClass == null) {
			return true;
		}
		return mJavaClass.CallStatic<bool>("isMusicon");
	}
	
	/// <summary>
	/// Off Android a fixed placeholder text is returned; on Android without the Java class, an
	/// empty string is returned.
	/// </summary>
	public string getAbout() {
		if (RuntimePlatform.Android != Application.platform) {
			return "这里是关于信息文本";
		}
		if (mJavaClass == null) {
			return "";
		}
		return mJavaClass.CallStatic<string>("getaboutstr");
	}
	
	/// <summary>
	/// Uses the same fallbacks as getAbout.
	/// </summary>
	public string getHelp() {
		if (RuntimePlatform.Android != Application.platform) {
			return "这里是帮助信息文本";
		}
		if (mJavaClass == null) {
			return "";
		}
		return mJavaClass.CallStatic<string>("gethelpstr");
	}
	
	/// <summary>
	/// isCTCard returns this field only when the Java class is absent.
	/// </summary>
	public bool mIsCTCard = false;
	public bool isCTCard() {
		if (mJavaClass != null) {
			bool isct = mJavaClass.CallStatic<bool>("isCT");
			Debug.Log(isct ? "当前使用的是电信卡" : "当前使用的不是电信卡");
			return isct;
		}
		else {
			return mIsCTCard;
		}
	}
	
	// 初始化截屏
	public void InitPlayRec() {
		// The recording calls do nothing until the Java class exists; only initialisation passes
		// the activity.
		if (mJavaClass != null) {
			using(AndroidJavaClass actClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using(AndroidJavaObject actObj = actClass.GetStatic<AndroidJavaObject>("currentActivity")) {
				mJavaClass.CallStatic("initPlayRec", actObj);
			}
		}
	}
	
	// 开始截屏
	public void StartPlayRec() {
		if (mJavaClass != null) {
			mJavaClass.CallStatic("startPlayRec");
		}
	}
	
	// 结束截屏
	public void StopPlayRec() {
		if (mJavaClass != null) {
			mJavaClass.CallStatic("stopPlayRec");
		}
	}
	
	// 保存截屏
	public void SavePlayRec() {
		if (mJavaClass != null) {
			mJavaClass.CallStatic("savePlayRec");
		}
	}
	
	// 显示截屏
	public void ShowPlayRec() {
		if (mJavaClass != null) {
			mJavaClass.CallStatic("showPlayRec");
		}
	}
}
