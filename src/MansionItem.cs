/*
 * Game item for the mansion: collecting it moves the item toward the first map block, opens that
 * block's gate to the boss, records a boss key for the current world and saves the game. Each
 * instance is stored as JSON under a tag built from itemName. Loading copies back only
 * MansionItemStatus, and it writes that value onto the entry for itemName in the static
 * MansionItemsDict, so that entry must exist before LoadItem runs. The description is the
 * localized text for "items/" + itemName, split on '#'.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;   


/// <summary>
/// Base class for mansion items.
/// </summary>
public class MansionItem : RawGameItem
{
    public VITALTYPE vitalTypeFlag;
    public MANSIONITEMSTATUS MansionItemStatus;
    public MansionItem LastItem;
    public int MansionItemPrice;

    // Internal values for every new created Item w Base: RawGameItem parent.
    public Dictionary<string, float> ValuesWithKey = new Dictionary<string, float>(); 

    public MansionItem() : base()
    {
    }

    // Added a dict as convenient way to store all items.
    public static Dictionary<string, MansionItem> MansionItemsDict = new Dictionary<string, MansionItem>();


    /// <summary>
    /// True only when every bit set in the argument is also set in vitalTypeFlag: with flags A|B,
    /// asking for A gives true and asking for A|C gives false, and an argument of zero always gives
    /// true.
    /// </summary>
    public bool ReturnIfHaveVital(VITALTYPE vitalTypeFlagTo)
    {
        if ((this.vitalTypeFlag & vitalTypeFlagTo) == vitalTypeFlagTo)
        {
            return true;
        }
        else
            return false;
    }

    public override string[] GetDescription()
    {
        return null;
    }


    public virtual void GameStartEvent()
    {
    }

    public override void GetItem(UnityEngine.Transform _itemTransform, Action _event)
    {
        _itemTransform.localEulerAnglesTo(0.5f, new UnityEngine.Vector3(0f, 0f, 360), false);
        // The target is the first block's position minus (0,0,-10), so the item ends 10 units
        // further along positive z than that block.
        _itemTransform.positionTo(0.49f, MapEvents.Instance.AllBlocks[0].transform.position - new UnityEngine.Vector3(0f, 0f, -10f), false);

        // Kinda hacky but will work for the mansion stuff, has far too much dependency on some other classes but anyhow just let it be.
        MapBlockTower _bossTower = (MapBlockTower)MapEvents.Instance.AllBlocks[0];
        // The 0.49-second wait matches the length of the position tween, so the gate opens as the
        // item arrives.
        Go.Wait(this, 0.49f, (obj) =>
        {
            // Open the gate to boss.
            _bossTower.ChangeToOpen();
        });

        // The boss key is stored per world type in the current save data and is written out at
        // once by GameStatics.Save.
        DataController.CurrentData.gameStatistics.data.bossKeys[DataController.CurrentData.currentWorldType] = true;
        GameStatics.Save();
    }

    public override string[] ReturnDescription(HEXCOLORBASE hexColor)
    {
        string[] _splittedLoc = I2.Loc.ScriptLocalization.Get("items/" + itemName).Split('#');
        // The localized text must contain at least one '#'. Only the part after the first '#' is
        // coloured, and index 1 must exist.
        _splittedLoc[1] = _splittedLoc[1].ReturnStringColored(hexColor);

        return _splittedLoc;
    }

    public virtual void SaveItem()
    {
        string _tempString = JsonConvert.SerializeObject(this);

        // The whole object is serialized and written to file saveFile_<id>.rw under tag
        // itemsMansion_<itemName>, the same tag that LoadItem looks for.
        ES2.Save(_tempString, "saveFile_" + DataController.CurrentData.id + ".rw?tag=itemsMansion_" + itemName);
    }

    public void LoadItem()
    {
        // With no current save loaded there is no id to build the file name from, so nothing is
        // loaded.
        if (DataController.CurrentData == null)
            return;

        ES2Data es2data = DataController.CurrentData.GetES2DATA();

        // The cached ES2 data of the current save is tried first; the file on disk is read only
        // when the tag is not in that cache.
        if (es2data != null && es2data.TagExists("itemsMansion_" + itemName))
        {
            string _temp = es2data.Load<string>("itemsMansion_" + itemName);
            MansionItem _tempItem = JsonConvert.DeserializeObject<MansionItem>(_temp);

            MansionItemsDict[itemName].MansionItemStatus = _tempItem.MansionItemStatus;

            UnityEngine.Debug.Log(MansionItemsDict[itemName].MansionItemStatus);
        }
        else if (ES2.Exists("saveFile_" + DataController.CurrentData.id + ".rw?tag=itemsMansion_" + itemName))
        {
            string _temp = ES2.Load<string>("saveFile_" + DataController.CurrentData.id + ".rw?tag=itemsMansion_" + itemName);
            MansionItem _tempItem = JsonConvert.DeserializeObject<MansionItem>(_temp);

            MansionItemsDict[itemName].MansionItemStatus = _tempItem.MansionItemStatus;
        }
    }
}
