/*
 * Defines a mergeable instant item that gives the hero a +1 buff on the SH vital each time it
 * triggers. It records every buff it adds so DropItem can remove them all, and it shows a tip the
 * first time a crystal is picked up.
 */
using UnityEngine;
using I2.Loc;
using System.Collections.Generic;

public class GreenCrystall : ItemData {

    List<VitalBuff> buffList = new List<VitalBuff>();
    public GreenCrystall() {
        id = "GreenCrystall";
        picID = "item_greenCrystal";
        dungeonItemType = DUNGEONITEMTYPE.instantEffect;
        dungeonItemUseType = DUNGEONITEMUSETYPE.global;
        itemCastType = ITEMCASTTYPE.noCast;
        merge = true;
        Load();
        // Clearing a game empties only the tracking list; the buffs themselves are not removed
        // from the vital here.
        GlobalController.ClearGameEvent += () => buffList.Clear();
        GlobalAction += AddEffect;
        shopChance = 0;
    }

    void AddEffect() {
        Vital _vVar = ObjectHero.Instance.ReturnVital("SH");
        VitalBuff newBuff = new VitalBuff(1);
        _vVar.AddBuff(newBuff);
        buffList.Add(newBuff);
        DataController.CurrentData.gameStatistics.data.greenCrystals++;
        // Each pickup also queues a fresh GreenCrystall instance among the spoil items.
        GameController.Instance.spoilItemsID.Add(AdvanceSingleton<GlobalController>.Instance.ReturnNewItem("GreenCrystall"));
        // The saved tip_crystalls flag opens the tip once per save: the first pickup shows the
        // menu and sets the flag, and later pickups skip it.
        bool isCrystallTip = DataController.CurrentData.GetGameState("tip_crystalls");
        if (!isCrystallTip) {
            AdvanceSingleton<GlobalController>.Instance.AddMenu("tip_crystalls");
            DataController.CurrentData.SetGameState("tip_crystalls", true);
        }
    }

    public override void PassiveAwakeItem() {
        base.PassiveAwakeItem();
    }
    public override void RemovePassiveEffets(int amount) {
        base.RemovePassiveEffets(amount);
    }

    public override void DropItem() {
        base.DropItem();
        // Removal targets the SH vital, the same one AddEffect adds to.
        Vital _vVar = ObjectHero.Instance.ReturnVital("SH");
        for (int i = 0; i < buffList.Count; i++) {
            _vVar.RemoveBuff(buffList[i]);
        }
        buffList.Clear();
    }
}
