using UnityEngine;

/// <summary>
/// The object the payment SDK's Java side messages (UnitySendMessage to "JavaInterface", method OnPayResult, text
/// "resultCode_chargeId_price"): it hands each result to OnPayResultHandle.
/// </summary>
public class JavaInterface : MonoBehaviour
{
    public static JavaInterface self;

    public event OnPayHandleResult OnPayResultHandle;

    void Awake()
    {
        self = this;
    }

    void OnPayResult(string message)
    {
        string[] parts = message.Split('_');
        PayResult(int.Parse(parts[0]), int.Parse(parts[1]), int.Parse(parts[2]));
    }

    /// <summary>
    /// The editor's stand-in for a paid charge.
    /// </summary>
    public void testSuccess(int chargeId)
    {
        PayResult(PaymentResultCode.PAYMENT_SUCCESS, chargeId, -1);
    }

    void PayResult(int resultCode, int chargeId, int price)
    {
        if (OnPayResultHandle != null)
        {
            OnPayResultHandle(resultCode, chargeId, price);
        }
    }
}
