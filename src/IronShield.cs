/*
 * Defines a left-hand equipment item with 20 points of durability. Equipping it adds a PHYSBLOCK
 * buff and a shield bonus and subscribes it to battle turns. Each turn costs one point, and at
 * zero the item empties its equip button and drops itself, which removes the buff and the
 * subscription.
 */
using UnityEngine;

public class IronShield : ItemData {

    int durabilityValueMax = 20;

    public IronShield()
    {
        id = "IronShield";
        picID = "item_IronShield";
        ChanceToDrop = 0.6f;
        haveDurability = true;
        merge = false;
        durabilityValue = 20;
        dungeonItemType = DUNGEONITEMTYPE.leftHand;
        itemCastType = ITEMCASTTYPE.equip;
        dungeonItemUseType = DUNGEONITEMUSETYPE.equipLeft;
        element = ELEMENT.phys;
        Load();
        TradeItemsData _trItem = TradeItemsData.TradeData[this.ToString()];
        sell_value = _trItem.sellValue;
        buy_value = _trItem.buyValue;
        _trItem.isBig = merge;
    }

    void RevertDuratation()
    {
        durabilityValue = durabilityValueMax;
    }

    public override string ReturnDurabilityString()
    {
        return durabilityValue + "/" + durabilityValueMax;
    }

    public override void InitializeItemData()
    {
        GameController.BattleTurnEvent += ChangeDurability;
        ObjectHero.Instance.ReturnObjectData().VitalParameteres.Params["PHYSBLOCK"].AddBuff(new VitalBuff(id, 1f));
        // GetBuffed limits the shield bonus to the first initialisation. The bonus is 10% of base
        // HP rounded up, so 45 base HP gives 4.5 and then 5 shield.
        if(!GetBuffed) ObjectHero.Instance.SH_VAL += Mathf.Ceil(ObjectHero.Instance.BASE_HPVALUE * 0.1f);
        GetBuffed = true;
    }

	public override void InitializeObject (ButtonGameItem btnItem)
	{
        // The passed button is ignored, and the item binds to index 1 of the equip buttons
        // instead.
        this.btnItem = ControllerItemsMenu.Instance.list_btnEquipItems[1];
	}

    public override void ChangeDurability()
    {
        durabilityValue--;

        if (durabilityValue <= 0)
        {
            // The button is emptied and redrawn before DropItem runs, and the reference is then
            // cleared so the item no longer points at that slot.
            btnItem.item = null;
            btnItem.amount = 0;
            btnItem.RenderButton();
            btnItem = null;
            DropItem();
        }
    }

    public override void DropItem()
    {
        base.DropItem();
        ObjectHero.Instance.ReturnObjectData().VitalParameteres.Params["PHYSBLOCK"].RemoveBuff(id);
        GameController.BattleTurnEvent -= ChangeDurability;
    }

    public override void PassiveAwakeItem()
    {
        base.PassiveAwakeItem();
    }
}
