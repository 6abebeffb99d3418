/*
 * Represents the unique Mace of Purity pickup, whose found state is kept per save. Construction
 * registers the item and restores isFound. GetItem marks it found, unlocks the MaceOfPurity item
 * as owned, opens the boss portal and saves all of this.
 */
using Newtonsoft.Json;
using UnityEngine;

public class MaceOfPurityGlobalItem : RawGameItem {

    public bool isFound = false;

    public MaceOfPurityGlobalItem() {
        itemName = "MaceOfPurity";
        spriteID = "item_MaceOfPurity";
        // Only the first instance is registered; later constructions leave the existing entry in
        // place.
        if(!allItems.ContainsKey("MaceOfPurityGlobalItem")) {
            allItems.Add("MaceOfPurityGlobalItem", this);
        }
        LoadItem();
    }

    public override void GetItem(Transform _itemTransform, System.Action _event) {
        isFound = true;
        itemFound = isFound;
        Go.to(_itemTransform, 0.5f, new GoTweenConfig().scale(0f).setEaseType(GoEaseType.BackIn));
        var t = AdvanceSingleton<GlobalController>.Instance.ReturnNewItem("MaceOfPurity");
        t.isDiscovered = true;
        t.itemstatus = ITEMSTATUS.AlreadyHave;
        t.Save();
        BossController.Instance.AddPortalEvent();
        SaveItem();
        GameStatics.Save();
    }

    public override string[] ReturnDescription(HEXCOLORBASE hexColor) {
        string[] _stDesc = I2.Loc.ScriptLocalization.Get("items/" + itemName).Split('#');
        _stDesc[1] = _stDesc[1].ReturnStringColored(hexColor);
        return _stDesc;
    }

    void SaveItem() {
        string str_items = JsonConvert.SerializeObject(this);
        // The key combines the current save id with the itemsUnique_ tag, and LoadItem falls back
        // to reading this same key.
        ES2.Save(str_items, "saveFile_" + DataController.CurrentData.id + ".rw?tag=itemsUnique_" + itemName);
    }

    void LoadItem() {
        if (DataController.CurrentData == null) {
            return;
        }
        var _idjson = DataController.CurrentData.GetES2DATA();
        // Data already loaded for the current save is preferred; the direct file read below runs
        // only when that tag is missing.
        if(_idjson != null && _idjson.TagExists("itemsUnique_" + itemName)) {
            var _raw = _idjson.Load<string>("itemsUnique_" + itemName);
            // The JSON was written from this object but is read back as HeroItem, and only its
            // isFound is used, matched by field name.
            HeroItem hItem = JsonConvert.DeserializeObject<HeroItem>(_raw);
            isFound = hItem.isFound;
            itemFound = isFound;
            return;
        }
        if(!ES2.Exists("saveFile_" + DataController.CurrentData.id + ".rw?tag=itemsUnique_" + itemName)) {
            return;
        }
        string rawJson = ES2.Load<string>("saveFile_" + DataController.CurrentData.id + ".rw?tag=itemsUnique_" + itemName);
        HeroItem heroItem = JsonConvert.DeserializeObject<HeroItem>(rawJson);

        isFound = heroItem.isFound;
        itemFound = isFound;
    }
}
