/*
 * Defines a consumable that calls DefineSymbols, limited to monsters, on every unopened block
 * holding an object. In regular mode it also arranges for each hidden monster, and the first
 * hidden elite, to be shocked once opened, and it gives every active monster the Lighten status.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class Lantern : ItemData {

    public Lantern() {
        id = "Lantern";
        picID = "item_Lantern";
        ChanceToDrop = 0.3f;
        dungeonItemType = DUNGEONITEMTYPE.consumable;
        dungeonItemUseType = DUNGEONITEMUSETYPE.global;
        itemCastType = ITEMCASTTYPE.spellEffect;
        element = ELEMENT.none;
        Load();
        GlobalAction = LanternAction;
        TradeItemsData _trItem = TradeItemsData.TradeData[this.ToString()];
        sell_value = _trItem.sellValue;
        buy_value = _trItem.buyValue;
    }

    void LanternAction() {
        GameController.Instance.GameEventItemUsed.Invoke(this);
        // Only blocks that are still closed and hold a child object are included; opened or empty
        // blocks are skipped.
        List<Block> _bList = Block.allBlocks.FindAll(_block => _block.BLOCKSTATE != DUNGEONBLOCKSTATE.opened
                                                                        && _block.childObject != null);
        for(int i = 0; i < _bList.Count; i++) {
            _bList[i].DefineSymbols(new List<OBJECTTYPE>() { OBJECTTYPE.monster });
        }

        if(GameController.Instance.gameMode == GAMEMODE.regular) {
            List<ObjectMonster> monsters = new List<ObjectMonster>();
            Block.allBlocks.FindAll(_block => _block.BLOCKSTATE != DUNGEONBLOCKSTATE.opened
                                                                        && _block.childObject != null
                                                                        && _block.childObject.objType == OBJECTTYPE.monster).ForEach(_b => monsters.Add(_b.childObject.GetComponent<ObjectMonster>()));
            // Find returns just the first matching elite block, so at most one elite is added even
            // if several are hidden.
            var _elite = Block.allBlocks.Find(_block => _block.BLOCKSTATE != DUNGEONBLOCKSTATE.opened && _block.childObject != null && _block.childObject.objType == OBJECTTYPE.elite);
            if(_elite != null) {
                monsters.Add(_elite.childObject.GetComponent<ObjectMonster>());
            }
            for(int i = 0; i < monsters.Count; i++) {
                ObjectMonster m = monsters[i];
                // m is declared inside the loop, so each handler captures its own monster.
                // AddEffect("Shock", 100, 3) runs on that monster 1.3 s after its OpenAction
                // fires.
                m.OpenAction += delegate (EventArgs obj) {
                    Go.Wait(GameController.Instance, 1.3f, _objj => {
                        m.AddEffect("Shock", 100, 3);
                    });
                };
            }

            for(int i = 0; i < ObjectMonster.ActiveMonster_list.Count; i++) {
                ObjectMonster.ActiveMonster_list[i].ReturnObjectData().EffectStatusList.Add(MODIFIERTYPE.Lighten);
            }
        }
    }
}
