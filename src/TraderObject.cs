/*
 * Map object for a trader with four item slots and a stock count for each. InitialAction restores
 * the slots from GameController.traderItems when any saved entry is non-null, then clears the
 * saved arrays. Otherwise it draws four items, weighted by shopChance, from the items with a
 * positive chance. Clicking opens the "MenuTrader" menu with the slot arrays and this trader, and
 * SetAmounts writes a slot's count back.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TraderObject : ParentObject {
    private string[] itemsToSell = new string[4];
    public bool stealFailed;
    [SerializeField]
    private int[] amount = new[] {5, 5, 5, 5};

    public override void InitialAction(string id = "") {
        base.InitialAction(id);
        List<TradeItemsData> allowedItems =
            TradeItemsData.TradeData.Values.ToList().FindAll(_item => {
                return _item.shopChance > 0;
            });

        List<float> itemsToChooseChances = new List<float>();

        allowedItems.ForEach(_item => { itemsToChooseChances.Add(_item.shopChance); });
        var isValid = false;
        // isValid becomes true when at least one saved entry is non-null; a null, empty or
        // all-null array falls back to a random draw.
        if (GameController.Instance.traderItems != null && GameController.Instance.traderItems.Length > 0) {
            Debug.Log(GameController.Instance.traderItems.Length);
            for (var i = 0; i < GameController.Instance.traderItems.Length; i++) {
                if (GameController.Instance.traderItems[i] != null) {
                    isValid = true;
                    break;
                }
            }
        }
        if (isValid) {
            for (var i = 0; i < 4; i++) {
                // Null or empty saved names leave the slot as it was, while the amount is always
                // copied; the saved arrays need at least four entries.
                if (GameController.Instance.traderItems[i] != null && GameController.Instance.traderItems[i] != string.Empty) {
                    itemsToSell[i] = GameController.Instance.traderItems[i];
                }
                amount[i] = GameController.Instance.amountstraderItems[i];
            }
            // Replacing the saved arrays with empty ones consumes the restore, so a later
            // InitialAction draws fresh unless new values are stored.
            GameController.Instance.traderItems = new string[4];
            GameController.Instance.amountstraderItems = new int[4];
        } else {
            for (var i = 0; i < 4; i++) {
                var nextItem = ExtensionMethods.PushRandomFromListGeneric(allowedItems, itemsToChooseChances);
                itemsToSell[i] = nextItem.itemID;
                // Stock rule: an explicit Amounts value wins; otherwise food gets 3, big items 1
                // and everything else 5. For example, Amounts -1 with isBig true gives 1.
                if (nextItem.Amounts != -1) {
                    amount[i] = nextItem.Amounts;
                } else {
                    if (nextItem.isFood) {
                        amount[i] = 3;
                    } else {
                        if (nextItem.isBig)
                            amount[i] = 1;
                        else
                            amount[i] = 5;
                    }
                }
            }
        }
    }

    public override void ClickAction() {
        base.ClickAction();
        OpenGoblinShop();
    }

    public void OpenGoblinShop() {
        var menuData = new Hashtable();
        // The menu receives these same arrays, not copies, since arrays are reference types.
        menuData.Add("items", itemsToSell);
        menuData.Add("amount", amount);
        menuData.Add("Trader", this);
        AdvanceSingleton<GlobalController>.Instance.AddMenu("MenuTrader", menuData, false, "Menus");
    }

    /// <summary>
    /// id indexes the four slots, so it must be 0 to 3.
    /// </summary>
    public void SetAmounts(int id, int _amount) {
        amount[id] = _amount;
    }
}
