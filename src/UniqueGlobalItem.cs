using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// A dungeon reward that gives one item of the hero's gear, in the shape of PikeGlobalItem: it is
/// registered under its class name and keeps whether it was found per save slot under the tag
/// "itemsUnique_" plus itemName; its description is its item's.
/// </summary>
public abstract class UniqueGlobalItem : RawGameItem
{
    public bool isFound = false;

    protected UniqueGlobalItem(string itemName, string spriteID)
    {
        this.itemName = itemName;
        this.spriteID = spriteID;
        if (!RawGameItem.allItems.ContainsKey(ReturnType()))
            RawGameItem.allItems.Add(ReturnType(), this);
        LoadItem();
    }

    public override void GetItem(Transform _itemTransform, System.Action _event)
    {
        isFound = true;
        itemFound = isFound;
        Go.to(_itemTransform, 0.5f, new GoTweenConfig().scale(0).setEaseType(GoEaseType.BackIn));

        ItemData item = GlobalController.Instance.ReturnNewItem(itemName);
        item.isDiscovered = true;
        item.itemstatus = ITEMSTATUS.AlreadyHave;
        item.Save();

        BossController.Instance.AddPortalEvent();
        ES2.Save<string>(JsonConvert.SerializeObject(this), SaveKey);
        GameStatics.Save();
    }

    public override string[] ReturnDescription(HEXCOLORBASE hexColor)
    {
        return GlobalController.Instance.ReturnNewItem(itemName).ReturnDescription(hexColor);
    }

    string SaveKey
    {
        get { return "saveFile_" + DataController.CurrentData.id + ".rw?tag=itemsUnique_" + itemName; }
    }

    // The slot's loaded ES2 data is read first, then the save file; with neither it stays not found.
    void LoadItem()
    {
        if (DataController.CurrentData == null) return;
        ES2Data data = DataController.CurrentData.GetES2DATA();
        string json = null;
        if (data != null && data.TagExists("itemsUnique_" + itemName))
            json = data.Load<string>("itemsUnique_" + itemName);
        else if (ES2.Exists(SaveKey))
            json = ES2.Load<string>(SaveKey);
        if (json == null) return;

        isFound = JsonConvert.DeserializeObject<HeroItem>(json).isFound;
        itemFound = isFound;
    }
}
