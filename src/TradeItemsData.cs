/*
 * Price and shop settings for one item ID; each instance registers itself in the static TradeData
 * under its itemID when constructed.
 */
using System.Collections.Generic;

public class TradeItemsData {
    public int buyValue;
    public int sellValue;
    public float shopChance;
    public string itemID;
    public static Dictionary<string, TradeItemsData> TradeData = new Dictionary<string, TradeItemsData>();
    public bool isBig;
    /// <summary>
    /// -1 means no fixed stock; TraderObject then chooses a count from isFood and isBig.
    /// </summary>
    public int Amounts = -1;
    public bool isFood;

    public TradeItemsData(string itemID, int buy_value, int sell_value, float shopChance = 0, bool isBig = false, bool isFood = false) {
        this.buyValue = buy_value;
        this.sellValue = sell_value;
        this.shopChance = shopChance;
        this.itemID = itemID;
        this.isBig = isBig;
        this.isFood = isFood;
        // Dictionary.Add throws on a repeated key, so each item ID can be constructed only once.
        TradeData.Add(itemID, this);
    }

    /// <summary>
    /// Returns this for chaining, e.g. new TradeItemsData("x", 10, 5, 0.3f).AmountValue(2) fixes
    /// the stock at 2.
    /// </summary>
    public TradeItemsData AmountValue(int val) {
        Amounts = val;
        return this;
    }
}
