// Stand-in for the Android host's com.aldenia.PaymentSdkV2.PaymentJoy (Java): the billing service and the device services the
// payment SDK offers. Billing is not rebuilt: every charge is answered unpaid (result 2) by a message to the object
// "JavaInterface"; only a test's own call (answerPaid = true) makes it answer paid (result 1). Replies are "code_chargeId_price".
using UnityEngine;

namespace AndroidHost
{
    public static class PaymentJoy
    {
        public static bool answerPaid;
        public static bool created;
        public static string playRec = "";

        internal static void Reset() { answerPaid = false; created = false; playRec = ""; }

        public static void onCreate(Activity activity) { created = true; }
        public static void pause(Activity activity) { }
        public static void exitGame(Activity activity) { Application.Quit(); }

        public static void doCharge(int chargeId)
        {
            UnityPlayer.UnitySendMessage("JavaInterface", "OnPayResult", (answerPaid ? 1 : 2) + "_" + chargeId + "_-1");
        }

        // The daily spending limit, in yuan.
        public static string getprice() { return "30"; }
        public static bool isCMuser() { return false; }
        public static bool isCT() { return false; }
        public static bool IsHaveInternet(Activity activity) { return Application.internetReachability != NetworkReachability.NotReachable; }
        public static void initOperator(Activity activity) { }
        public static void setMobileNet(Activity activity, bool isOpen) { }

        // No cross-promotion service stands behind the stand-in.
        public static bool haveMoreGame() { return false; }
        public static void startMoreGame(Activity activity) { }
        public static bool isMusicon() { return true; }
        public static string getaboutstr() { return Application.productName + " " + Application.version; }
        public static string gethelpstr() { return "Swipe to change lanes, tap to shoot."; }

        // Screen recording: the state of the recorder ("ready", "recording", "stopped", "saved", "shown").
        public static void initPlayRec(Activity activity) { playRec = "ready"; }
        public static void startPlayRec() { playRec = "recording"; }
        public static void stopPlayRec() { playRec = "stopped"; }
        public static void savePlayRec() { playRec = "saved"; }
        public static void showPlayRec() { playRec = "shown"; }
    }
}
