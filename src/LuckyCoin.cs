/*
 * Defines a mergeable, single-use thrown item. It may target only a Greedy monster that is not a
 * boss, and on use it marks the target with GotLuckyCoin and spawns an effect beside it.
 */
using UnityEngine;
using I2.Loc;

public class LuckyCoin : ItemData {

    public LuckyCoin() {
        id = "LuckyCoin";
        picID = "item_LuckyCoin";
        ChanceToDrop = 0.6f;
        dungeonItemType = DUNGEONITEMTYPE.consumable;
        dungeonItemUseType = DUNGEONITEMUSETYPE.single;
        itemCastType = ITEMCASTTYPE.throwEffect;
        element = ELEMENT.phys;
        Load();
        TargetCoreAction += UseCoin;
        merge = true;
        TradeItemsData _trItem = TradeItemsData.TradeData[this.ToString()];
        sell_value = _trItem.sellValue;
        buy_value = _trItem.buyValue;
    }

    void UseCoin(ObjectCore _Target) {

        _Target.ReturnObjectData().EffectStatusList.Add(MODIFIERTYPE.GotLuckyCoin);
        // The effect spawns 0.2 s later, offset 20 units left and down from the target's centre
        // point.
        Go.Wait(this, 0.2f, obj =>
                GameObject.Instantiate(Resources.Load("efx_Bribe"), _Target.CenterPointTransform.position - new Vector3(20f, 20f, 0f),
                Quaternion.identity)
        );
    }

    public override bool CheckAllowToUse(SkillReciever c) {
        ObjectMonster m = c.GetComponent<ObjectMonster>();
        if(m == null) return false;
        // The Greedy check comes first, so a boss without Greedy is rejected silently; only a
        // Greedy boss shows the immune text, 0.1 s later.
        if(m.GetComponent<Greedy>() == null) {
            return false;
        }
        if(m.monsterType == MONSTERTYPE.boss) {
            Go.Wait(this, 0.1f, obj => {
                Controller.Instance.ViewEvent.Invoke(CONTROLLERSTATE.ShowText,
                    new ShowTextArgs(ScriptLocalization.Get("Effects/eff_immune"), m.CenterPointTransform.position, TEXTCOLORTYPE.silver, "EffectText", ObjectHero.Instance.gameObject));
            });
            return false;
        }
        return true;
    }
}
