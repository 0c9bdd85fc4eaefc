/*
 * Contract for a currency cost request; the outcome arrives through the boolean onResult callback.
 */
using UnityEngine;
using ItemID = ItemIDCustom;

public interface OnCostCurrencyListener {
    void OnCost(int reqCode, ItemID itemId, int requestCount, string message,CallBack_Void_B onResult);
}
