/*
 * Keeps a one-off global item whose found flag is saved per save slot. The constructor adds this
 * instance to the shared RawGameItem.allItems table, skipping the add if the key is already there,
 * then restores isFound from storage. GetItem marks the item found, shrinks the pickup, flags the
 * matching "MageSuit" ItemData as discovered and owned, adds a portal event, and saves both the
 * item and global statistics. Descriptions come from that same ItemData.
 */
using Newtonsoft.Json;
using UnityEngine;
using System;

public class MageRobeGlobalItem : RawGameItem
{
    /// <summary>
    /// Persisted found flag, copied into itemFound every time it is set so the two stay equal.
    /// </summary>
    public bool isFound;
    public MageRobeGlobalItem()
    {
        itemName = "MageSuit";
        spriteID = "item_MageArmor";
        if (!RawGameItem.allItems.ContainsKey("MageRobeGlobalItem"))
            RawGameItem.allItems.Add("MageRobeGlobalItem", (RawGameItem)this);
        LoadItem();
    }

    public override void GetItem(Transform _itemTransform, Action _event)
    {
        isFound = true;
        itemFound = isFound;
        Go.to(_itemTransform, 0.5f, new GoTweenConfig().scale(0.0f).setEaseType(GoEaseType.SineInOut));
        ItemData newItem = AdvanceSingleton<GlobalController>.Instance.ReturnNewItem("MageSuit");
        newItem.isDiscovered = true;
        newItem.itemstatus = ITEMSTATUS.AlreadyHave;
        newItem.Save();
        BossController.Instance.AddPortalEvent();
        SaveItem();
        GameStatics.Save();
    }

    public override string[] ReturnDescription(HEXCOLORBASE hexColor)
    {
        ItemData itm = AdvanceSingleton<GlobalController>.Instance.ReturnNewItem(itemName);
        return itm.ReturnDescription(hexColor);
    }

    private void SaveItem()
    {
        // Serializes the whole object, but LoadItem reads it back as a HeroItem and keeps only
        // isFound.
        string str = JsonConvert.SerializeObject(this);
        ES2.Save(str, ("saveFile_" + DataController.CurrentData.id + ".rw?tag=itemsUnique_" + itemName));
    }

    private void LoadItem()
    {
        // With no active save slot there is nothing to read, so isFound stays at its default of
        // false.
        if (DataController.CurrentData == null) return;
        ES2Data es2_data = DataController.CurrentData.GetES2DATA();
        // Uses the slot's already-loaded ES2 data first and falls back to the save file on disk;
        // if neither has the tag, the item stays not found.
        if (es2_data != null && es2_data.TagExists("itemsUnique_" + itemName))
        {
            HeroItem it = JsonConvert.DeserializeObject<HeroItem>(es2_data.Load<string>("itemsUnique_" + itemName));
            isFound = it.isFound;
            itemFound = isFound;
        }
        else
        {
            if (!ES2.Exists("saveFile_" + DataController.CurrentData.id + ".rw?tag=itemsUnique_" + itemName)) return;
            HeroItem item = JsonConvert.DeserializeObject<HeroItem>(ES2.Load<string>("saveFile_" + DataController.CurrentData.id + ".rw?tag=itemsUnique_" + itemName));
            isFound = item.isFound;
            itemFound = isFound;
        }
    }
}
