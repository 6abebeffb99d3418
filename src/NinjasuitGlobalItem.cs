/*
 * Unique global reward that, on pickup, unlocks the NinjaSuit item data as discovered and owned
 * and adds a portal event. It persists its found flag as JSON through Easy Save. On construction
 * it restores that flag, first from the current save's cached data and otherwise from the save
 * file.
 */
using UnityEngine;

public class NinjasuitGlobalItem : RawGameItem
{

    public bool isFound = false;

    public NinjasuitGlobalItem()
    {
        itemName = "NinjaSuit";
        spriteID = "item_NinjaArmor";
        // Guarded so that a later instance does not replace the one already registered.
        if (!RawGameItem.allItems.ContainsKey(ReturnType()))
            RawGameItem.allItems.Add(ReturnType(),this);
        LoadItem();
    }

    public override void GetItem(Transform _itemTransform, System.Action _event)
    {


        isFound = true;
        itemFound = isFound;
        Go.to(_itemTransform, 0.5f, new GoTweenConfig().scale(0).setEaseType(GoEaseType.BackIn));

        // A fresh item data object is built by name and saved as discovered and owned.
        ItemData item = GlobalController.Instance.ReturnNewItem(itemName);
        item.isDiscovered = true;
        item.itemstatus = ITEMSTATUS.AlreadyHave;
        item.Save();

        BossController.Instance.AddPortalEvent();

        SaveItem();
        GameStatics.Save();
    }

    public override string[] ReturnDescription(HEXCOLORBASE hexColor)
    {
        ItemData item = GlobalController.Instance.ReturnNewItem(itemName);
        return item.ReturnDescription(hexColor);
    }

    void SaveItem()
    {
        // Serializes the whole object; for save id 3 the key is
        // "saveFile_3.rw?tag=itemsUnique_NinjaSuit".
        string json = Newtonsoft.Json.JsonConvert.SerializeObject(this);
        ES2.Save<string>(json, "saveFile_" + DataController.CurrentData.id + ".rw?tag=itemsUnique_" + itemName);
    }

    private void LoadItem()
    {
        // With no current save, isFound keeps its default of false.
        if (DataController.CurrentData == null) return;
        ES2Data g_data = DataController.CurrentData.GetES2DATA();

        if (g_data != null && g_data.TagExists("itemsUnique_" + itemName))
        {

            // Read back as HeroItem, and only its isFound is copied here.
            HeroItem heroItem = Newtonsoft.Json.JsonConvert.DeserializeObject<HeroItem>(g_data.Load<string>("itemsUnique_" + itemName));
            isFound = heroItem.isFound;
            itemFound = isFound;

            
            return;
        }

        // Falls back to the save file when the cached data lacks the tag.
        if (!ES2.Exists("saveFile_" + DataController.CurrentData.id + ".rw?tag=itemsUnique_" + itemName))
            return;

        HeroItem heroItem2 = Newtonsoft.Json.JsonConvert.DeserializeObject<HeroItem>(ES2.Load<string>("saveFile_" + DataController.CurrentData.id + ".rw?tag=itemsUnique_" + itemName));
        isFound = heroItem2.isFound;
        itemFound = isFound;

    }
}
