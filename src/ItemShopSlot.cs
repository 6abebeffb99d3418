/*
 * A trader-menu slot that holds an ItemData and a count for either the shop side or the inventory
 * side. SetData fills the slot, sizes its collider from the slot's scale and picks the click
 * handler for its side. A click records the slot in the static selection for its side, clears the
 * other side's selection and selecter through MenuTraderGobb, and asks MenuTraderGobb to render
 * the slot. Several methods repeat one display rule: a count of 1 hides the number, 0 hides icon
 * and number and drops the data, and any other count shows both.
 */
using UnityEngine;
using System;
using DG.Tweening;

public class ItemShopSlot : MonoBehaviour 
{
    #region STATIC

    /// <summary>
    /// One selection per side: each click handler sets its own side and nulls the other, so after
    /// any click at most one of the two is set.
    /// </summary>
    public static ItemShopSlot shopItemSelected;
    public static ItemShopSlot inventoryItemSelected;

    #endregion
    #region FIELDS
    #region SPRITES
    [SerializeField] private tk2dBaseSprite spr_icon;
    #endregion
    #region DATA
    public ItemData data;
    #endregion
    #region COLLIDERS
    [SerializeField] private BoxCollider _collider;
    #endregion
    #region TEXTMESHES

    [SerializeField] private tk2dTextMesh tMesh_amount;
    #endregion

    #region PRIMITIVES
    public int amount;
    public int id;
    #endregion
    #region DELEGATES
    public Action clickSlotAction;
    #endregion

    public enum ITEMTYPE
    {
        shop,
        inventory
    }
    public ITEMTYPE itemType;
    #endregion

    #region ACTIONS

    public void SetID(int id)
    {
        this.id = id;
    }
    public void SetData(ItemData data, ITEMTYPE type, int amount = 0)
    {
        this.data = data;

        if (data != null)
        {
            spr_icon.SetSprite(data.picID);

            ShakeItem();
        }
        else
        {
            // A null data hides the icon, but an amount other than 0 or 1 below turns it back on.
            spr_icon.gameObject.SetActive(false);
        }

        itemType = type;

        // The collider edge follows the slot's scale. At localScale.x 1 it is 130 + 10 = 140, and
        // at 0.5 it is 65 + 10 = 75.
        float size = 130 * transform.localScale.x + 10;

        _collider.size = new Vector3(size, size, size);

        this.amount = amount;

        tMesh_amount.text = amount.ToString();

        if (amount == 1)
        {
            tMesh_amount.gameObject.SetActive(false);
        }
        else if (amount == 0)
        {
            spr_icon.gameObject.SetActive(false);
            tMesh_amount.gameObject.SetActive(false);
            this.data = null;
        }
        else
        {
            spr_icon.gameObject.SetActive(true);
            tMesh_amount.gameObject.SetActive(true);
        }

        // Any type other than inventory, meaning shop, gets the shop handler.
        if (type == ITEMTYPE.inventory)
        {
            clickSlotAction = ClickSlotInventory;
        }
        else
        {
            clickSlotAction = ClickSlotShop;
        }
    }

    /// <summary>
    /// Refreshes this slot's count display, then has MenuTraderGobb render the current selection
    /// for this slot's side, which may be a different slot than this one.
    /// </summary>
    public void RenderSlot()
    {
        tMesh_amount.text = amount.ToString();

        if (amount == 1)
        {
            tMesh_amount.gameObject.SetActive(false);
        }
        else if (amount == 0)
        {
            spr_icon.gameObject.SetActive(false);
            tMesh_amount.gameObject.SetActive(false);
            data = null;
        }
        else
        {
            spr_icon.gameObject.SetActive(true);
            tMesh_amount.gameObject.SetActive(true);
        }

        if (itemType == ITEMTYPE.inventory)
        {
            MenuTraderGobb.Instance.RenderSlot(inventoryItemSelected);
        }
        else
        {
            MenuTraderGobb.Instance.RenderSlot(shopItemSelected);
        }
    }

    /// <summary>
    /// The other side's selecter is deactivated before this slot is rendered, so only the inventory
    /// side shows a selection.
    /// </summary>
    public void ClickSlotInventory()
    {
        inventoryItemSelected = this;
        if (shopItemSelected != null)
        {
            MenuTraderGobb.Instance.DeactivateSelecter(ItemShopSlot.ITEMTYPE.shop);
            shopItemSelected = null;
        }

        MenuTraderGobb.Instance.RenderSlot(inventoryItemSelected);

        inventoryItemSelected.ShakeItem();
    }

    public void ClickSlotShop()
    {
        shopItemSelected = this;
        if (inventoryItemSelected != null)
        {
            MenuTraderGobb.Instance.DeactivateSelecter(ItemShopSlot.ITEMTYPE.inventory);
            inventoryItemSelected = null;
        }
        MenuTraderGobb.Instance.RenderSlot(shopItemSelected);

        shopItemSelected.ShakeItem();
    }

    /// <summary>
    /// Starts a new ping-pong scale to 1.1 over 0.1 s on each call, without stopping earlier tweens
    /// on the icon.
    /// </summary>
    public void ShakeItem()
    {
       Go.to(spr_icon.transform, 0.1f, new GoTweenConfig()
                .scale(1.1f).setIterations(2, GoLoopType.PingPong), true);
    }

    public void FadeItemUp()
    {
       
    }

    /// <summary>
    /// Going from 0 to 1 only hides the number. The icon and data cleared at 0 are not restored by
    /// this call.
    /// </summary>
    public void AddAmount()
    {
        amount++;
        tMesh_amount.text = amount.ToString();

        if (amount == 1)
        {
            tMesh_amount.gameObject.SetActive(false);
        }
        else if (amount == 0)
        {
            spr_icon.gameObject.SetActive(false);
            tMesh_amount.gameObject.SetActive(false);
            data = null;
        }
        else
        {
            spr_icon.gameObject.SetActive(true);
            tMesh_amount.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Unlike RenderSlot, this turns the icon and the number on first and does not notify
    /// MenuTraderGobb. The branches below then hide them according to the count.
    /// </summary>
    public void RenderRaw()
    {
        tMesh_amount.text = amount.ToString();

        spr_icon.gameObject.SetActive(true);
        tMesh_amount.gameObject.SetActive(true);

        if (amount == 1)
        {
            tMesh_amount.gameObject.SetActive(false);
        }
        else if (amount == 0)
        {
            spr_icon.gameObject.SetActive(false);
            tMesh_amount.gameObject.SetActive(false);
            data = null;
        }
        else
        {
            spr_icon.gameObject.SetActive(true);
            tMesh_amount.gameObject.SetActive(true);
        }
    }
    #endregion
}
