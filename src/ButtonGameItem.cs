/*
 * Inventory or equipment slot button holding one ItemData and a stack amount. Selection arrives
 * through a Messenger event named "useEvent_Item" plus btnID and is kept single across all buttons
 * by the static selectedItem; selecting raises ClickEvent and broadcasts the item for the info
 * panel. AddItem, the MinusItem overloads, DropItem and MoveFromSlot change the item and amount
 * and then call RenderButton, which redraws the count, the item sprite and the slot background.
 * SetItemEquipSlot also locks or unlocks the left-hand slot for two-handed or one-handed weapons,
 * and the first pickup of an item opens delayed one-time tips.
 */
using UnityEngine;
using System;
using System.Collections;

public class ButtonGameItem : MonoBehaviour
{
  [SerializeField]
  private int btnID;
  [SerializeField]
  private tk2dSprite icon_sprite;
  [SerializeField]
  private GameObject obj_selecter;
  [SerializeField]
  private tk2dSprite obj_sprite;
  [SerializeField]
  private GameObject obj_value;
  [SerializeField]
  private tk2dTextMesh tMesh_value;
  public int amount;
  public ItemData item;
  public EQUIPTYPE equipType;
  /// <summary>
  /// One selected button across every slot; disabling a button hides its selector but leaves this
  /// reference in place.
  /// </summary>
  public static ButtonGameItem selectedItem;
  [SerializeField]
  private bool isAllowedToUse = true;

  /// <summary>
  /// Starts with an empty handler so ClickEvent() can be invoked with no subscribers.
  /// </summary>
  public event ButtonGameItem.Callback ClickEvent = (() =>
  {
  });

  private void Awake()
  {
  }

  private void OnEnable()
  {
    Messenger.AddListener("useEvent_Item" + this.btnID, new global::Callback(this.useEvent_itemChoose));
  }

  private void OnDisable()
  {
    Messenger.RemoveListener("useEvent_Item" + this.btnID, new global::Callback(this.useEvent_itemChoose));
    this.obj_selecter.gameObject.SetActive(false);
  }

  public void Initialize(bool isAllowed)
  {
    this.isAllowedToUse = isAllowed;
    this.obj_selecter.SetActive(false);
    // A closed slot hides its count and shows the closed-slot background.
    if (!isAllowed)
    {
      this.obj_value.gameObject.SetActive(false);
      this.icon_sprite.SetSprite("item_slotClosed");
    }
    else
      this.icon_sprite.SetSprite("item_slot");
  }

  public bool CheckAllowance()
  {
    return this.isAllowedToUse;
  }

  public void RenderButton()
  {
    if (this.tMesh_value != null)
      this.tMesh_value.text = this.amount.ToString();
    // Sets z to -0.15 on every redraw.
    this.transform.localPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y, -0.15f);
    // Empty slot: the item sprite is hidden, and Relic or LeftHand slots show their own
    // placeholder background.
    if (this.amount == 0)
    {
      if (this.obj_value != null)
        this.obj_value.SetActive(false);
      this.obj_sprite.gameObject.SetActive(false);
      if (this.equipType == EQUIPTYPE.Relic)
        this.icon_sprite.SetSprite("item_slot_relic");
      else if (this.equipType == EQUIPTYPE.LeftHand)
        this.icon_sprite.SetSprite("item_slot_left");
    }
    else
    {
      if (this.obj_value != null)
        this.obj_value.SetActive(true);
      this.obj_sprite.gameObject.SetActive(true);
      if (this.item != null)
        this.obj_sprite.SetSprite(this.item.picID, COLLECTIONLINKS.Dungeon);
      else if (this.equipType == EQUIPTYPE.Relic)
        this.icon_sprite.SetSprite("item_slot_relic");
      else if (this.equipType == EQUIPTYPE.LeftHand)
        this.icon_sprite.SetSprite("item_slot_left");
    }
    // The count stays shown only when amount is above 1 and the item is not an artifact; amount 1,
    // or an artifact stack of 3, hides it.
    if ((this.item == null || this.item.dungeonItemType != DUNGEONITEMTYPE.artifact) && this.amount > 1 || !(this.obj_value != null))
      return;
    this.obj_value.SetActive(false);
  }

  private void useEvent_itemChoose()
  {
    if (ControllerItemsMenu.Instance.isClosing)
      return;
    // Switching from another button deselects that one first; clicking the button that is already
    // selected does nothing.
    if (ButtonGameItem.selectedItem != null && ButtonGameItem.selectedItem != this)
    {
      ButtonGameItem.selectedItem.DeselectItem();
      ButtonGameItem.selectedItem = this;
      this.SelectItem();
    }
    else
    {
      if (!(ButtonGameItem.selectedItem == null))
        return;
      ButtonGameItem.selectedItem = this;
      this.SelectItem();
    }
  }

  public void DeselectItem()
  {
    this.obj_selecter.gameObject.SetActive(false);
  }

  public void SelectItem()
  {
    if (ControllerItemsMenu.Instance.isClosing)
      return;
    this.obj_selecter.gameObject.SetActive(true);
    // ClickEvent fires before the info broadcast, and the broadcast carries whatever this slot
    // holds, possibly null.
    this.ClickEvent();
    Messenger.Broadcast<ItemData>("event_renderItemInfo", this.item);
  }

  public void AnimateErrorEquip()
  {
    if (!this.obj_sprite.gameObject.activeSelf)
      return;
    // Relative scale of +0.2, played forward and back once, so the sprite bulges and returns over
    // about 0.2 s.
    Go.to(this.obj_sprite.gameObject.transform, 0.1f, new GoTweenConfig().scale(0.2f, true).setEaseType(GoEaseType.SineInOut).setIterations(2, GoLoopType.PingPong), true);
  }

  public void SetItemEquipSlot(ItemData item)
  {
    this.item = item;
    // An equipped slot always holds a single item.
    this.amount = 1;
    this.RenderButton();
    // A two-handed item locks the LeftHand slot and shows a red cross on it; a one-handed weapon
    // below unlocks it and hides the cross.
    if (item.isTwoHanded)
    {
      ButtonGameItem btnEquip = ControllerItemsMenu.Instance.list_btnEquipItems.Find((Predicate<ButtonGameItem>) (_equipBtn => _equipBtn.equipType == EQUIPTYPE.LeftHand));
      btnEquip.DontAllowItem();
    }
    if (item.dungeonItemType == DUNGEONITEMTYPE.weapon && !item.isTwoHanded)
    {
      ButtonGameItem btnEquip = ControllerItemsMenu.Instance.list_btnEquipItems.Find((Predicate<ButtonGameItem>) (_equipBtn => _equipBtn.equipType == EQUIPTYPE.LeftHand));
      btnEquip.AllowItem();
    }
    // Back-reference from the item to the slot that now holds it.
    this.item.btnItem = this;
    this.icon_sprite.SetSprite("item_slot");
  }

  public void AllowItem()
  {
    this.isAllowedToUse = true;
    this.obj_sprite.gameObject.SetActive(false);
  }

  public void DontAllowItem()
  {
    this.isAllowedToUse = false;
    this.obj_sprite.gameObject.SetActive(true);
    this.obj_sprite.SetSprite("cross_cancel_red");
  }

  public void AddItem(ItemData _item, int _amount = 1)
  {
    if (this.item == null)
    {
      // InitializeObject runs only when the slot was empty; a filled slot just takes the new item
      // reference.
      _item.InitializeObject(this);
      this.item = _item;
    }
    else
      this.item = _item;

      DataController.CurrentData.gameStatistics.data.spoilsFound += amount;
      // Items with ammo never stack: their amount is held at 1, while other items grow by _amount.
      if (this.item.haveAmmo)
      this.amount = 1;
    else
      this.amount += _amount;
    this.item.PassiveAwakeItem();
    this.RenderButton();
    // Discovery is saved at once, so the tips below are scheduled only the first time an item is
    // picked up.
    if (_item.CheckItemDiscovered())
      return;
    _item.isDiscovered = true;
    _item.Save();
    Go.Wait(this, 1f, obj =>
    {
      // Skips the tips if the hero is gone or dead when the 1 s wait ends.
      if (ObjectHero.Instance == null || ObjectHero.Instance.HP_VAL == 0.0)
        return;
      Hashtable hashtable = new Hashtable();
      hashtable.Add("item", _item);
      AdvanceSingleton<GlobalController>.Instance.AddMenu("tipNewItem", hashtable, true, "Menus");
      _item.isDiscovered = true;
      _item.Save();
      // Each one-time tip is guarded by a saved game-state flag, so it opens at most once.
      if (!_item.merge)
      {
        bool gameState = DataController.CurrentData.GetGameState("tip_bigItemsStack", false);
        if (!gameState)
        {
          AdvanceSingleton<GlobalController>.Instance.AddMenu("tip_bigItemsStack", null, false, "Menus");
          DataController.CurrentData.SetGameState("tip_bigItemsStack", true);
        }
      }
      if (_item.dungeonItemType != DUNGEONITEMTYPE.artifact)
        return;
      bool gameState1 = DataController.CurrentData.GetGameState("tip_artifact", false);
      if (gameState1)
        return;
      AdvanceSingleton<GlobalController>.Instance.AddMenu("tip_artifact", null, false, "Menus");
      DataController.CurrentData.SetGameState("tip_artifact", true);
    });
  }

  public void MoveFromSlot()
  {
    // Clears the slot without calling DropItem or removing passive effects, unlike DropItem below.
    this.amount = 0;
    if (this.amount == 0)
      this.item = null;
    this.RenderButton();
  }

  public void MinusItem(bool ignoreAmount = false)
  {
    // A weapon with ammo loses one charge per call, and the item is used up only when ammo hits 0;
    // e.g. with ammo 2 the first call returns and the second consumes it.
    if (!ignoreAmount && this.item.dungeonItemType == DUNGEONITEMTYPE.weapon && this.item.ammoValue > 0)
    {
        this.item.ammoValue--;

      if (this.item.ammoValue > 0)
        return;
    }
    --this.amount;
        
    // DropItem on the item runs for the unit removed, before the slot is cleared at 0.
    this.item.DropItem();
    if (this.amount == 0)
        this.item = null;
    this.RenderButton();
  }

  public void MinusItem(int val)
  {
    this.amount -= val;
    // Amount is kept within 0..99; e.g. 5 minus 2 leaves 3 and calls DropItem twice.
    this.amount = Mathf.Clamp(this.amount, 0, 99);
    for (int index = 0; index < val; ++index)
      this.item.DropItem();
    if (this.amount <= 0)
    {
      this.item = null;
      this.amount = 0;
    }
    this.RenderButton();
  }

  public void DropItem()
  {
    // Removes passive effects for the whole stack, then drops the item once and empties the slot.
    this.item.RemovePassiveEffets(this.amount);
    this.item.DropItem();
    this.amount = 0;
    if (this.amount == 0)
      this.item = null;
    this.RenderButton();
  }

  public delegate void Callback();
}
