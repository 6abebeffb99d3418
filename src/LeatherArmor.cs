/*
 * Defines an armour item that can be bought in the armory for 350. It carries SH 15, DURABILITY 30
 * and MAGICRESIST 15, and the same three numbers are mirrored into @val0 to @val2.
 */
using UnityEngine;
using I2.Loc;

public class LeatherArmor : ItemData {

    public float baseArmor = 15;
    public float durabilityMod = 30;
    public float elemDurability = 15;

    public LeatherArmor() {

        // Both value dictionaries are filled before Load() runs.
        ValuesWithKey.Add("SH", baseArmor);
        ValuesWithKey.Add("DURABILITY", durabilityMod);
        ValuesWithKey.Add("MAGICRESIST", elemDurability);
        vitalTypeFlag = VITALTYPE.Dodge;

        id = "LeatherArmor";
        picID = "item_LeatherArmor";
        ChanceToDrop = 0.5f;
        dungeonItemType = DUNGEONITEMTYPE.armor;
        itemCastType = ITEMCASTTYPE.noCast;
        element = ELEMENT.phys;
        merge = false;
        haveAmmo = false;
        valsID.Add("@val0", baseArmor);
        valsID.Add("@val1", durabilityMod);
        valsID.Add("@val2", elemDurability);
        itemstatus = ITEMSTATUS.CanBuy;
        armoryPrice = 350;

        Load();


    }

    public override void InitializeObject(ButtonGameItem btnItem) {
        this.btnItem = btnItem;
    }

    /// <summary>
    /// This empty override does not call base, so whatever the base PassiveAwakeItem does is
    /// skipped for this armour.
    /// </summary>
    public override void PassiveAwakeItem() {
    }
    public override void DropItem() {
        base.DropItem();
    }
}
