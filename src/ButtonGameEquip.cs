/*
 * Manages one item slot button in a menu: it holds an ItemData, shows an open or closed slot
 * sprite, and toggles a selection highlight. Initialize sets whether the slot is usable and hides
 * the highlight. SelectItem shows the highlight, raises ClickEvent and broadcasts the item for
 * display. AddItem stores an item and may show a one-time new-item tip; the MinusItem and DropItem
 * methods call DropItem on the held item.
 */
using UnityEngine;
using System.Collections;

public class ButtonGameEquip : MonoBehaviour {
    public delegate void Callback();
    /// <summary>
    /// Starting with an empty handler lets ClickEvent be raised even when nothing has subscribed.
    /// </summary>
    public event Callback ClickEvent = delegate ()   { };

    [SerializeField] private bool isAllowedToUse = true;

    public EQUIPTYPE equipType;
    [SerializeField]
    private int btnID;

    [SerializeField]
    private tk2dSprite icon_sprite;
    [SerializeField]
    private GameObject obj_selecter;
    [SerializeField]
    private tk2dSprite obj_sprite;

    public ItemData item;
    public static ButtonGameItem selectedItem;
    static Callback ckn;

    void Awake()
    {

    }

    void OnEnable() {
        // The message name includes btnID, so with btnID 3 this slot listens on "useEvent_Item3"
        // only.
        Messenger.AddListener("useEvent_Item" + btnID, useEvent_itemChoose);
    }
    void OnDisable() {
        Messenger.RemoveListener("useEvent_Item" + btnID, useEvent_itemChoose);
        // Hiding the highlight here means a re-enabled slot starts deselected.
        obj_selecter.gameObject.SetActive(false);
    }
    
    public void Initialize(bool isAllowed)
    {
        obj_selecter.SetActive(false);
        isAllowedToUse = isAllowed;
        if(!isAllowed)
        {
            icon_sprite.SetSprite("item_slotClosed");
        }
        else {
            icon_sprite.SetSprite("item_slot");
        }
    }

    public bool CheckAllowance()
    {
        return isAllowedToUse;
    }
	
	public void RenderButton()
	{
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, -0.15f);
    }

	void useEvent_itemChoose ()
	{
	}

    public void DeselectItem()
    {
        obj_selecter.gameObject.SetActive(false);
    }

    public void SelectItem()
    {
        // While the menu is closing, selection is ignored: no highlight, no event, no broadcast.
        if (ControllerItemsMenu.Instance.isClosing)
        {
            return;
        }
        obj_selecter.gameObject.SetActive(true);
        ClickEvent(); Messenger.Broadcast<ItemData>("event_renderItemInfo", item);
    }

    public void AddItem(ItemData _item, int _amount =1)
    {
        if (item == null)
        {
            item = _item;
        }else {
            item = _item;
        }
        item.PassiveAwakeItem();
        RenderButton();

        #region Tooltip
        if (!_item.isDiscovered)
        {
            // The tip is skipped if the hero is missing or has 0 HP; isDiscovered stays false
            // then, so a later AddItem tries again.
            Go.Wait(this, 1, (obj) =>
            {
                if (ObjectHero.Instance == null || ObjectHero.Instance.HP_VAL == 0)
                {
                    return;
                }
                Hashtable hashtable = new Hashtable();
                hashtable.Add("item", _item);
                AdvanceSingleton<GlobalController>.Instance.AddMenu("tipNewItem", hashtable, true, "Menus");
                _item.isDiscovered = true;
                _item.Save();
            });
        }
        #endregion
    }

    public void MinusItem()
    {
        item.DropItem();
        RenderButton();
    }

    public void MinusItem(int val)
    {
        // A val of zero or less drops nothing.
        for (int i = 0; i < val;i++ )
        {
            item.DropItem();
        }
        RenderButton();
    }

    public void DropItem()
    {
        item.DropItem();
        item = null;
        RenderButton();
    }
}
