/*
 * Runs the goblin trader menu. INI receives a trader, item ids and amounts in a Hashtable, builds
 * one slot per shop item and one per allowed inventory button, then greets the player after a
 * short delay. Left clicks are raycast onto slots, which call back RenderSlot to set selectedSlot
 * and show the matching buttons. Buy, Sell, Steal and SetBucket arrive as Messenger events and all
 * act on selectedSlot, so a slot must be selected first. Buying or stealing moves one unit from a
 * shop slot into the hero's inventory and the menu's inventory slots, writes the new stock back to
 * the trader and GameController, and saves progress.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using I2.Loc;

public class MenuTraderGobb : Menu_base
{
    [SerializeField]
    private Animator npcAnim;
    [SerializeField]
    private GameObject prefab_itemSlot;
    [SerializeField]
    private tk2dTextMesh tMesh_price;
    [SerializeField]
    private tk2dTextMesh tMesh_itemName;
    [SerializeField]
    private tk2dTextMesh tMesh_description;
    [SerializeField]
    private Transform selecter_shop;
    [SerializeField]
    private Transform selecter_inventory;

    [SerializeField]
    private tk2dSprite spr_bucket;

    /// <summary>
    /// Each sound list is indexed with Random.Range(0, 3), whose integer upper bound is exclusive,
    /// so it yields 0 to 2 and every list must keep at least three entries.
    /// </summary>
    private string[] sounds_greetings = new string[]
    {
        "Goblin/goblin_greeting_01",
        "Goblin/goblin_greeting_02",
        "Goblin/goblin_greeting_03"
    };

    private string[] sounds_thanks = new string[]
    {
        "Goblin/goblin_thanks_01",
        "Goblin/goblin_thanks_02",
        "Goblin/goblin_thanks_03"
    };

    private string[] sounds_no = new string[]
    {
        "Goblin/goblin_dissapoint_01",
        "Goblin/goblin_dissapoint_02",
        "Goblin/goblin_dissapoint_03"
    };

    private string[] sounds_huh = new string[]
    {
        "Goblin/goblin_huh_01",
        "Goblin/goblin_huh_02",
        "Goblin/goblin_huh_03"
    };



    /// <summary>
    /// Set in INI from the "Trader" entry; stock changes and the stealFailed flag are written back
    /// to it so they persist after the menu closes.
    /// </summary>
    private TraderObject trader;

    public static MenuTraderGobb Instance;

    [SerializeField]
    private Transform transformOfferMenu;
    [SerializeField]
    private string[] itemsToSave;
    [SerializeField]
    private int[] amountsToSave;

    [SerializeField]
    private Transform transformInventoryMenu;

    /// <summary>
    /// The amount term cancels out, so the result is always -size * divideMod * flip; for example
    /// (4, 90, 1, -1) gives 90.
    /// </summary>
    Func<int, float, float, float, float> GetOffset = delegate (int amount, float size, float divideMod, float flip)
    {
        return (amount * size - ((amount * size) + size)) * divideMod * flip;
    };
    /// <summary>
    /// Holds only the inventory-side slots; shop slots are not kept here and are reached only
    /// through selectedSlot.
    /// </summary>
    List<ItemShopSlot> objSlots = new List<ItemShopSlot>();

    [SerializeField]
    List<GameObject> obj_buttons = new List<GameObject>();
    /// <summary>
    /// Filled in INI keyed by GameObject name, so button names must be unique and must include
    /// button_buy, button_sell, button_steal and button_bucket, or the lookups throw.
    /// </summary>
    Dictionary<string, GameObject> dict_buttons = new Dictionary<string, GameObject>();
    [SerializeField]
    Transform npcPosition;

    ButtonGameItem bucketSlot;
    public bool hasBucket;
    /// <summary>
    /// Copied from the trader in INI, so a failed theft keeps blocking trade when the menu is
    /// opened again.
    /// </summary>
    public bool stealFailed;
    /// <summary>
    /// Free steals left after a bucket is used; SetBucket sets it to 4 and each Steal call with
    /// charges left lowers it by one.
    /// </summary>
    public int BucketLimit;
    /// <summary>
    /// Set by RenderSlot; Buy, Sell, Steal and their helpers all read it without a null check.
    /// </summary>
    public ItemShopSlot selectedSlot;
    /// <summary>
    /// Each listener added here is removed in OnDisable with the same method group, so handlers do
    /// not pile up when the menu is shown again.
    /// </summary>
    protected override void OnEnable()
    {
        Instance = this;
        base.OnEnable();
        Messenger.AddListener("event_exitMenuShop", event_exitMenuShop);
        Messenger.AddListener("event_Buy", Buy);
        Messenger.AddListener("event_Sell", Sell);
        Messenger.AddListener("event_Steal", Steal);
        Messenger.AddListener("event_SetBucket", SetBucket);
    }
    protected override void OnDisable()
    {
        Instance = null;
        base.OnDisable();
        Messenger.RemoveListener("event_exitMenuShop", event_exitMenuShop);
        Messenger.RemoveListener("event_Buy", Buy);
        Messenger.RemoveListener("event_Sell", Sell);
        Messenger.RemoveListener("event_Steal", Steal);
        Messenger.RemoveListener("event_SetBucket", SetBucket);
    }
    /// <summary>
    /// The Hashtable must hold "Trader", "items" and "amount", and amounts needs at least as many
    /// entries as items because it is read at each item index.
    /// </summary>
    protected override void INI(Hashtable h)
    {
        base.INI(h);
        trader = (TraderObject)h["Trader"];
        stealFailed = trader.stealFailed;
        InitializeShopItems((string[])h["items"], (int[])h["amount"]);
        InitializeInventoryItems();
        for (int i = 0; i < obj_buttons.Count; i++)
        {
            dict_buttons.Add(obj_buttons[i].name, obj_buttons[i]);
        }

        // All action buttons start hidden; RenderSlot and CheckBucket show them once a slot is
        // selected.
        dict_buttons["button_sell"].SetActive(false);
        dict_buttons["button_bucket"].SetActive(false);
        dict_buttons["button_steal"].SetActive(false);
        dict_buttons["button_buy"].SetActive(false);

        // The greeting waits 0.8 seconds before it plays.
        Go.Wait(this, 0.8f, (obj) =>
        {
            ShowGoblinDialog("ShopGobb/dialog_gob");

            SoundManager.PlaySFX(sounds_greetings[UnityEngine.Random.Range(0, 3)]);
        });
    }

    void InitializeShopItems(string[] items, int[] amounts)
    {
        // Arrays are reference types, so GameController now shares the same array objects passed
        // in, and RemoveItemValue's writes update both.
        GameController.Instance.amountstraderItems = amounts;
        GameController.Instance.traderItems = items;
        for (int i = 0; i < items.Length; i++)
        {
            GameObject _create;
            _create = Instantiate(prefab_itemSlot, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
            Transform t = _create.transform;
            t.parent = transformOfferMenu;
            // Shop slots sit 125 units apart from x = 0, and SetID(i) ties each slot to its index
            // in the shared arrays.
            t.localPosition = new Vector3(0 + i * 125, 0, (float)0);
            ItemData idata = AdvanceSingleton<GlobalController>.Instance.ReturnNewItem(items[i]);
            _create.GetComponent<ItemShopSlot>().SetData(idata, ItemShopSlot.ITEMTYPE.shop, amounts[i]);
            _create.GetComponent<ItemShopSlot>().SetID(i);
            idata.INI();
        }
    }
    /// <summary>
    /// Rebuilds the inventory row from the hero's item buttons that pass CheckAllowance, destroying
    /// any earlier slots first so repeated calls never duplicate them.
    /// </summary>
    void InitializeInventoryItems()
    {
        ControllerItemsMenu itemScript = ControllerItemsMenu.Instance;

        List<ButtonGameItem> items = itemScript.list_btnItems.FindAll(_btn => _btn.CheckAllowance());

        // The start offset equals defSize: 90 normally, 45 with five items, 0 with six. With five
        // items, slots land at x = 45, 135, 225, 315 and 405, which is 90 apart at 0.7 scale.
        float defSize = 90;
        if (items.Count == 5)
        {
            defSize = 45;
        }
        else if (items.Count == 6)
        {
            defSize = 0;
        }
        float offset = GetOffset(items.Count, defSize, 1, -1);


        //delete old items
        for (int i = 0; i < objSlots.Count; i++)
        {
            Destroy(objSlots[i].gameObject);
        }
        objSlots.Clear();
        for (int i = 0; i < items.Count; i++)
        {
            GameObject _create;
            _create = Instantiate(prefab_itemSlot, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
            Transform t = _create.transform;
            t.parent = transformInventoryMenu;
            t.localScale = new Vector3(0.7f, 0.7f, 0.7f);
            t.localPosition = new Vector3(offset + i * 90, 0, (float)0);
            // Empty buttons give a slot with null data; PerformBuy and StealSuccess later fill the
            // first such slot.
            ItemData idata = items[i].item != null ? items[i].item : null;
            _create.GetComponent<ItemShopSlot>().SetData(idata, ItemShopSlot.ITEMTYPE.inventory, items[i].amount);
            objSlots.Add(_create.GetComponent<ItemShopSlot>());

        }
    }
    private void ShowGoblinDialog(string id)
    {
        npcAnim.SetTrigger("talk");
        List<string> words = new List<string>();
        words.Add(ScriptLocalization.Get(id));
        string completeString = words[0].Replace("@HERONAME", ScriptLocalization.Get("Hero/Name_" + DataController.CurrentData.current_hero.heroclass));
        GameObject blobFolder;
        blobFolder = Instantiate(Resources.Load("DialogBlob"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
        Vector2[] sizes = new Vector2[1] { new Vector2(350, 140) };

        blobFolder.GetComponent<BlobController>().INI(new string[1] { completeString }, sizes, npcPosition.position - new Vector3(15, -175, 0), BLOBPOINTER.down, 51, "gui");
        blobFolder.GetComponent<BlobController>().EndByTime(1.5f);
        blobFolder.transform.parent = obj_menu.transform;
    }
    /// <summary>
    /// Shows at most one of steal and bucket. After a failed theft it hides both; if the hero
    /// carries a "Bucket" item and no charges remain it offers the bucket; otherwise it offers
    /// steal. A button pulses only when it goes from hidden to visible. It also caches bucketSlot,
    /// which SetBucket needs.
    /// </summary>
    public void CheckBucket()
    {
        if (stealFailed)
        {
            dict_buttons["button_steal"].SetActive(false);
            dict_buttons["button_bucket"].SetActive(false);
            return;
        }

        bucketSlot = ControllerItemsMenu.Instance.list_btnItems.Find(_item => _item.item != null && _item.item.id == "Bucket");
        if (bucketSlot != null && BucketLimit <= 0)
        {
            dict_buttons["button_steal"].SetActive(false);
            if (!dict_buttons["button_bucket"].activeSelf)
                Go.to(dict_buttons["button_bucket"].transform, 0.1f, new GoTweenConfig().scale(1.1f).setIterations(2, GoLoopType.PingPong));
            dict_buttons["button_bucket"].SetActive(true);
        }
        else
        {
            dict_buttons["button_bucket"].SetActive(false);
            if (!dict_buttons["button_steal"].activeSelf)
                Go.to(dict_buttons["button_steal"].transform, 0.1f, new GoTweenConfig().scale(1.1f).setIterations(2, GoLoopType.PingPong));
            dict_buttons["button_steal"].SetActive(true);
        }
    }

    /// <summary>
    /// Clicks are tested only against colliders on the "shopItem" layer, and a hit slot handles the
    /// click itself.
    /// </summary>
    public void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, Mathf.Infinity, LayerMask.GetMask("shopItem")))
            {
                if (hit.collider.GetComponent<ItemShopSlot>())
                {
                    ItemShopSlot slot = hit.collider.GetComponent<ItemShopSlot>();
                    slot.clickSlotAction();
                }
            }
        }
    }

    public void event_exitMenuShop()
    {
        Exit();
    }
    /// <summary>
    /// Price is buy_value minus the rounded discount share; for example, buy_value 100 with
    /// CurrentValuePointOne 0.15 gives 100 - 15 = 85. This formula is repeated in PerformBuy and
    /// RenderSlot and must match in all three.
    /// </summary>
    public void Buy()
    {
        if (stealFailed)
        {
            if (UnityEngine.Random.value >= 0.5f)
                SoundManager.PlaySFX(sounds_no[UnityEngine.Random.Range(0, 3)]);
            ShowGoblinDialog("ShopGobb/ThiefReplic");
            return;
        }
        int totalPrice = selectedSlot.data.buy_value - Mathf.RoundToInt(selectedSlot.data.buy_value * ObjectHero.Instance.ReturnVital("Discount").CurrentValuePointOne);
        if (ObjectHero.Instance.Gold_VALUE >= totalPrice)
        {
            ButtonGameItem b_slot = ControllerItemsMenu.Instance.checkPossiblePlaceForItem(selectedSlot.data);
            // When checkPossiblePlaceForItem finds no room, nothing happens and no gold is taken.
            if (b_slot != null)
            {
                if (UnityEngine.Random.value >= 0.5f)
                    SoundManager.PlaySFX(sounds_thanks[UnityEngine.Random.Range(0, 3)]);
                PerformBuy(b_slot);
            }
            else
            {
            }
        }
        else
        {
            if (UnityEngine.Random.value >= 0.5f)
                SoundManager.PlaySFX(sounds_huh[UnityEngine.Random.Range(0, 3)]);
            LackOfCash();
        }

    }
    /// <summary>
    /// Running tweens on the price text are completed first so flashes do not overlap; the price
    /// then flashes red over six 0.1 second ping-pong passes.
    /// </summary>
    void LackOfCash()
    {
        Go.tweensWithTarget(tMesh_price).ForEach(_obj => _obj.complete());
        Go.to(tMesh_price, 0.1f, new GoTweenConfig().tk2dColorProp(new Color(1, 0, 0, 1)).setIterations(6, GoLoopType.PingPong));
    }
    /// <summary>
    /// The hero receives a fresh ItemData from ReturnNewItem, while the menu slot is stacked onto
    /// an existing mergeable slot with the same id or, failing that, placed in the first empty
    /// slot.
    /// </summary>
    void PerformBuy(ButtonGameItem _slot)
    {
        int totalPrice = selectedSlot.data.buy_value - Mathf.RoundToInt(selectedSlot.data.buy_value * ObjectHero.Instance.ReturnVital("Discount").CurrentValuePointOne);
        ObjectHero.Instance.Gold_VALUE -= totalPrice;
        GameController.Instance.GetCoinsEvent(-totalPrice);
        ItemData new_item = AdvanceSingleton<GlobalController>.Instance.ReturnNewItem(selectedSlot.data.id);
        _slot.AddItem(new_item, 1);
        ItemShopSlot usedSlot = objSlots.Find(_sl => { bool merge = true; return _sl.data != null && _sl.data.id == selectedSlot.data.id && _sl.data.merge == merge; });
        if (usedSlot != null)
        {
            usedSlot.AddAmount();
        }
        else
        {
            usedSlot = objSlots.Find(_sl => _sl.data == null);
            usedSlot.SetData(selectedSlot.data, ItemShopSlot.ITEMTYPE.inventory, 1);
        }
        RemoveItemValue(selectedSlot);
        usedSlot.RenderRaw();
        usedSlot.ShakeItem();

        AdvanceSingleton<GlobalController>.Instance.LevelSaveController.SaveGameProgress();
    }
    /// <summary>
    /// Lowers the shop slot by one and mirrors the new amount to the trader and to GameController's
    /// arrays at slot.id, the index set in InitializeShopItems.
    /// </summary>
    void RemoveItemValue(ItemShopSlot slot)
    {
        slot.amount--;
        trader.SetAmounts(slot.id, slot.amount);
        GameController.Instance.amountstraderItems[slot.id] = slot.amount;
        GameController.Instance.traderItems[slot.id] = slot.data.id;
        slot.RenderSlot();
    }
    /// <summary>
    /// Affects only the menu's display; the trader's stock is unchanged.
    /// </summary>
    void RemoveItemValueInventory(ItemShopSlot slot)
    {
        slot.amount--;
        slot.RenderSlot();
    }

    /// <summary>
    /// Sets the flag on both the menu and the trader, hides steal and bucket, and costs the hero 2
    /// morale.
    /// </summary>
    public void StealFail()
    {
        stealFailed = true;
        trader.stealFailed = true;
        dict_buttons["button_steal"].SetActive(false);
        dict_buttons["button_bucket"].SetActive(false);
        SoundManager.PlaySFX(sounds_no[UnityEngine.Random.Range(0, 3)]);
        ShowGoblinDialog("ShopGobb/StealFailed");
        ObjectHero.Instance.ChangeMorale(-2);
    }

    /// <summary>
    /// Follows PerformBuy's path without charging gold, and hands the hero selectedSlot.data itself
    /// instead of a new ItemData.
    /// </summary>
    public void StealSuccess()
    {
        ButtonGameItem b_slot = ControllerItemsMenu.Instance.checkPossiblePlaceForItem(selectedSlot.data);
        if (b_slot == null)
        {
            return;
        }
        b_slot.AddItem(selectedSlot.data, 1);
        ItemShopSlot usedSlot = objSlots.Find(_sl => { bool merge = true; return _sl.data != null && _sl.data.id == selectedSlot.data.id && _sl.data.merge == merge; });
        if (usedSlot != null)
        {
            usedSlot.AddAmount();
        }
        else
        {
            usedSlot = objSlots.Find(_sl => _sl.data == null);
            usedSlot.SetData(selectedSlot.data, ItemShopSlot.ITEMTYPE.inventory, 1);
        }
        RemoveItemValue(selectedSlot);
        usedSlot.RenderRaw();
        usedSlot.ShakeItem();

        AdvanceSingleton<GlobalController>.Instance.LevelSaveController.SaveGameProgress();
    }

    public void PaladinStealing()
    {

    }
    /// <summary>
    /// Resets the bucket sprite's color and position after its drop animation, then hides it for
    /// the next SetBucket.
    /// </summary>
    private void BucketSetPos()
    {
        spr_bucket.color = new Color(1, 1, 1, 1);
        spr_bucket.transform.localPosition = new Vector3(0, 1, 0);
        spr_bucket.gameObject.SetActive(false);
    }
    /// <summary>
    /// With charges left, the theft succeeds outright and the remaining count floats above the NPC.
    /// When charges reach zero the buttons are swapped back, and the bucket drops 100 units and
    /// fades; the reset runs at 0.43 s, just after the 0.4 s tween ends. Without charges, the
    /// selectors are hidden and a thief_menu prefab is spawned in front of the main camera.
    /// </summary>
    public void Steal()
    {
        if (BucketLimit > 0)
        {
            StealSuccess();
            BucketLimit--;
            Controller.Instance.ViewEvent(CONTROLLERSTATE.ShowText, new ShowTextArgs(BucketLimit.ToString(), npcAnim.gameObject.transform.position + new Vector3(-40f, 60f), TEXTCOLORTYPE.silver, "DamageText", this.gameObject, 1f).AddOrder("gui", 57));
            if (BucketLimit == 0)
            {
                CheckBucket();
                Go.to(spr_bucket.transform, 0.4f, new GoTweenConfig().position(new Vector3(0, -100f, 0f), true).setEaseType(GoEaseType.BackIn));
                Go.to(spr_bucket, 0.3f, new GoTweenConfig().tk2dColorProp(new Color(0, 0, 0, -1), true).setEaseType(GoEaseType.BackIn));
                Go.Wait(this, 0.43f, obj => BucketSetPos());
            }

        }
        else
        {
            selecter_inventory.gameObject.SetActive(false);
            selecter_shop.gameObject.SetActive(false);
            GameObject _object;
            _object = Instantiate(Resources.Load("thief_menu"), new Vector3(0, 0, -9999), Quaternion.identity) as GameObject;
            Transform newTransform;
            newTransform = _object.transform;
            newTransform.parent = Camera.main.transform;
            newTransform.localPosition = new Vector3(0f, 0f, 20f);
        }
    }
    /// <summary>
    /// Uses up one Bucket from both the menu slot and the hero's button, grants 4 charges, then
    /// CheckBucket swaps the bucket button for steal. It relies on bucketSlot having been found by
    /// an earlier CheckBucket call.
    /// </summary>
    public void SetBucket()
    {
        spr_bucket.gameObject.SetActive(true);
        Go.to(spr_bucket.transform, 0.1f, new GoTweenConfig().scale(0.01f, true).setIterations(2, GoLoopType.PingPong));
        ItemShopSlot usedSlot = objSlots.Find(sl => { return sl.data != null && sl.data.id == bucketSlot.item.id; });
        RemoveItemValueInventory(usedSlot);
        bucketSlot.MinusItem(false);

        BucketLimit = 4;
        CheckBucket();
    }
    /// <summary>
    /// Removes one unit from the first hero button with the same id and pays sell_value; the
    /// trader's stock is not increased.
    /// </summary>
    public void Sell()
    {

        ButtonGameItem b_slot = ControllerItemsMenu.Instance.list_btnItems.Find(_i => { return _i.item != null && _i.item.id == selectedSlot.data.id; });
        if (b_slot != null)
        {
            b_slot.MinusItem(true);
        }
        ObjectHero.Instance.Gold_VALUE += selectedSlot.data.sell_value;
        GameController.Instance.GetCoinsEvent(selectedSlot.data.sell_value);
        RemoveItemValueInventory(selectedSlot);
        AdvanceSingleton<GlobalController>.Instance.LevelSaveController.SaveGameProgress();
    }
    /// <summary>
    /// Null slots are ignored. A shop slot shows buy and lets CheckBucket choose steal or bucket;
    /// an inventory slot shows only sell. An empty slot hides the texts and all buttons.
    /// </summary>
    public void RenderSlot(ItemShopSlot slot)
    {

        if (slot == null)
        {
            return;
        }
        selectedSlot = slot;
        int itemPrice = 0;

        if (slot.itemType == ItemShopSlot.ITEMTYPE.shop)
        {
            selecter_shop.gameObject.SetActive(true);
            selecter_shop.position = slot.transform.position;
            // The selector starts at 1.3 scale and springs back to 1 with an elastic ease.
            selecter_shop.localScale = new Vector3(1.3f, 1.3f, 1.3f);
            Go.to(selecter_shop, 0.2f, new GoTweenConfig().scale(1f).setEaseType(GoEaseType.ElasticOut));
            if (slot.data != null)
            {
                if (!dict_buttons["button_buy"].activeSelf)

                    Go.to(dict_buttons["button_buy"].transform, 0.1f, new GoTweenConfig().scale(1.1f).setIterations(2, GoLoopType.PingPong));
                CheckBucket();
                dict_buttons["button_buy"].SetActive(true);
                dict_buttons["button_sell"].SetActive(false);
                itemPrice = slot.data.buy_value - Mathf.RoundToInt(slot.data.buy_value * ObjectHero.Instance.ReturnVital("Discount").CurrentValuePointOne);
            }
        }
        else
        {
            selecter_inventory.gameObject.SetActive(true);
            selecter_inventory.position = slot.transform.position;
            selecter_inventory.localScale = new Vector3(1.3f, 1.3f, 1.3f);
            Go.to(selecter_inventory, 0.2f, new GoTweenConfig().scale(1f).setEaseType(GoEaseType.ElasticOut));
            if (slot.data != null)
            {
                if (!dict_buttons["button_sell"].activeSelf)
                    Go.to(dict_buttons["button_sell"].transform, 0.2f, new GoTweenConfig().scale(1.1f).setIterations(2, GoLoopType.PingPong));
                dict_buttons["button_sell"].SetActive(true);
                dict_buttons["button_bucket"].SetActive(false);
                dict_buttons["button_steal"].SetActive(false);
                dict_buttons["button_buy"].SetActive(false);
                itemPrice = selectedSlot.data.sell_value;
            }

        }
        if (slot.data != null)
        {
            tMesh_price.gameObject.SetActive(true);
            tMesh_itemName.gameObject.SetActive(true);
            tMesh_description.gameObject.SetActive(true);
            string[] text = slot.data.ReturnDescription(HEXCOLORBASE.dark);
            string mergeToken = string.Empty;
            // Items that cannot merge get a localized tag appended to their name.
            if (!slot.data.merge)
            {
                mergeToken = " [ " + ScriptLocalization.Get("items/BigItem") + " ]";
            }
            tMesh_itemName.text = text[0] + mergeToken;
            // maxChars is set to the text length so the whole string is rendered.
            tMesh_itemName.maxChars = tMesh_itemName.text.Length;

            tMesh_description.text = text[1];
            tMesh_description.maxChars = tMesh_description.text.Length;


            tMesh_price.text = itemPrice.ToString();
        }
        else
        {
            tMesh_price.gameObject.SetActive(false);
            tMesh_itemName.gameObject.SetActive(false);
            tMesh_description.gameObject.SetActive(false);
            dict_buttons["button_sell"].SetActive(false);
            dict_buttons["button_bucket"].SetActive(false);

            dict_buttons["button_steal"].SetActive(false);
            dict_buttons["button_buy"].SetActive(false);
        }
    }
    /// <summary>
    /// Hides only the selector for the given slot type.
    /// </summary>
    public void DeactivateSelecter(ItemShopSlot.ITEMTYPE type)
    {
        switch (type)
        {
            case ItemShopSlot.ITEMTYPE.inventory:
                selecter_inventory.gameObject.SetActive(false);
                break;
            case ItemShopSlot.ITEMTYPE.shop:
                selecter_shop.gameObject.SetActive(false);
                break;
        }
    }
}
