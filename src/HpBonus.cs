/*
 * Defines a mergeable instant item that raises the hero's HP by 2. It buffs the HP vital, adds to
 * current HP and to the saved hero's base HP, and then shows a pickup message after one second.
 */
using UnityEngine;
using I2.Loc;
using System.Collections.Generic;

public class HpBonus : ItemData {

    private List<VitalBuff> buffList = new List<VitalBuff>();

    public HpBonus()
    {
        id = "HpBonus";
        picID = "item_hpBonus";
        dungeonItemType = DUNGEONITEMTYPE.instantEffect;
        dungeonItemUseType = DUNGEONITEMUSETYPE.global;
        itemCastType = ITEMCASTTYPE.noCast;
        merge = true;
        Load();
        GlobalAction += AddEffect;
        shopChance = 0;
    }

    void AddEffect()
    {
        Vital _vVar = ObjectHero.Instance.ReturnVital("HP");
        VitalBuff newBuff = new VitalBuff(2);
        _vVar.AddBuff(newBuff);
        buffList.Add(newBuff);
        ObjectHero.Instance.HP_VAL += 2;
        // Adding to the saved hero's base value records the gain in the stored hero data, apart
        // from the runtime vital buff above.
        DataController.CurrentData.current_hero.hVals["HP"]._valueBase += 2;
        GameController.Instance.spoilItemsID.Add(AdvanceSingleton<GlobalController>.Instance.ReturnNewItem("HpBonus"));
        Go.Wait(this, 1f, obj =>
        {
            ShowText();
        });
    }

    void ShowText() {
        GameObject txtObj = GameObject.Instantiate(Resources.Load("ItemRecievedInfo"), new Vector3(0, -100, -1), Quaternion.identity) as GameObject;
        var _itemInfo = txtObj.GetComponent<ItemRecievedInfo>();
        // The message is the second '#'-separated segment of the localized item text, coloured
        // dark.
        string text = ScriptLocalization.Get("items/HpBonus").Split('#')[1].ReturnStringColored(HEXCOLORBASE.dark);
        Debug.Log(GameController.Instance.gameMode);
        // On a boss floor, AddPortalEvent is passed to ShowText as its callback along with the
        // 4-second duration; on other floors the callback is null.
        if (GameController.Instance.dungeonLevel.floor.floorType == DUNGEONFLOORTYPE.boss)
            _itemInfo.ShowText(text, 4f, BossController.Instance.AddPortalEvent);
        else
            _itemInfo.ShowText(text, 4f, null);
    }
}
