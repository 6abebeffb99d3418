/*
 * Unique global reward that, on pickup, marks the Pike item data as discovered and owned, adds a
 * portal event and stores its found flag as JSON. Construction reads that flag back, preferring
 * the current save's cached data over the file on disk.
 */
using UnityEngine;

public class PikeGlobalItem : RawGameItem
{

    public bool isFound = false;

    public PikeGlobalItem()
    {
        itemName = "Pike";
        spriteID = "item_Pike";

        // Only the first instance is registered; later ones skip the Add.
        if (!RawGameItem.allItems.ContainsKey(ReturnType()))
            RawGameItem.allItems.Add(ReturnType(),this);
        LoadItem();
    }

    public override void GetItem(Transform _itemTransform, System.Action _event)
    {
        isFound = true;
        // itemFound is kept equal to isFound here and in LoadItem.
        itemFound = isFound;
        Go.to(_itemTransform, 0.5f, new GoTweenConfig().scale(0).setEaseType(GoEaseType.BackIn));

        // The description and unlock both go through a newly built item data for "Pike".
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
        // For save id 3 the key is "saveFile_3.rw?tag=itemsUnique_Pike".
        string json = Newtonsoft.Json.JsonConvert.SerializeObject(this);
        ES2.Save<string>(json, "saveFile_" + DataController.CurrentData.id + ".rw?tag=itemsUnique_" + itemName);
    }

    private void LoadItem()
    {
        // Without a current save, the flag stays false.
        if (DataController.CurrentData == null) return;
        ES2Data g_data = DataController.CurrentData.GetES2DATA();

        if (g_data != null && g_data.TagExists("itemsUnique_" + itemName))
        {

            // Deserialized as HeroItem; only isFound is taken from it.
            HeroItem heroItem = Newtonsoft.Json.JsonConvert.DeserializeObject<HeroItem>(g_data.Load<string>("itemsUnique_" + itemName));
            isFound = heroItem.isFound;
            itemFound = isFound;

            return;
        }

        // A missing file tag leaves isFound at its default of false.
        if (!ES2.Exists("saveFile_" + DataController.CurrentData.id + ".rw?tag=itemsUnique_" + itemName))
            return;

        HeroItem heroItem2 = Newtonsoft.Json.JsonConvert.DeserializeObject<HeroItem>(ES2.Load<string>("saveFile_" + DataController.CurrentData.id + ".rw?tag=itemsUnique_" + itemName));
        isFound = heroItem2.isFound;
        itemFound = isFound;

    }
}
