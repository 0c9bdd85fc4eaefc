using System;

/// <summary>
/// A row of the price table ("pay_config"): what an unlock or upgrade costs in fragments, coins, diamonds or cash (yuan),
/// and how much currency cash buys when the player is short (priceInLess). A price of 0 is not offered.
/// </summary>
[Serializable]
public class PayConfigItem
{
    public int id;
    public string desc;
    public int priceInCoin;
    public int priceInDiamond;
    public int buyInFragmentId;
    public int priceInFragment;
    public float priceInMoney;
    public int priceInLess;
}
