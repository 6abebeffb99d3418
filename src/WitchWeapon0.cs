/*
 * Defines a one-handed physical weapon with 1 AT. While the hero holds it, each attack has a
 * SuckingManaMod-percent chance to add 0.2 charge to the hero bar and spawn a Buff2 effect.
 * InitializeItemData subscribes to the hero's attacks, and DropItem unsubscribes.
 */
using UnityEngine;
using System;

public class WitchWeapon0 : ItemData
{
    public int damage = 1;
    public float SuckingManaMod = 5;


    public WitchWeapon0()
    {
        
        // Field initializers run before the constructor body, so this stores 1, and later changes
        // to damage do not update it.
        ValuesWithKey.Add("AT", damage);

        vitalTypeFlag = VITALTYPE.AT;

        isTwoHanded = false;
        

        id = "WitchWeapon_0";
        picID = "item_WitchWeapon_0";
        ChanceToDrop = 0.50f;

        dungeonItemType = DUNGEONITEMTYPE.weapon;
        itemCastType = ITEMCASTTYPE.noCast;
        element = ELEMENT.phys;

        merge = false;
        haveAmmo = false;

        valsID.Add("@val0", damage);
        valsID.Add("@val1", SuckingManaMod);

        itemstatus = ITEMSTATUS.AlreadyHave;
        Load();
    }

    public override void InitializeItemData()
    {
        if (ObjectHero.Instance != null)
        {
            hero_holder = ObjectHero.Instance;
            hero_holder.AttackAction += SuckingMana;
        }
    }

    void SuckingMana(ObjectCore target)
    {
        // The float Random.Range covers 0 to 101, so with the value 5 a roll of 3.2 goes on and 40
        // returns, which comes to about 5 in 101 attacks.
        if(SuckingManaMod < UnityEngine.Random.Range(0f, 101f))
        {
            return;
        }

        HeroBar.Instance.AddCharge(.2f);
        Controller.Instance.ViewEvent.Invoke(CONTROLLERSTATE.SpawnViewObj, new GenericSpawnArgs("Buff2", null, ObjectHero.Instance.CenterPointTransform.position, Quaternion.identity));
    }
    public override void InitializeObject(ButtonGameItem btnItem)
    {
        this.btnItem = btnItem;
    }

    public override void PassiveAwakeItem()
    {
    }

    public override void DropItem()
    {
        // hero_holder is set only if InitializeItemData found a hero, so this unsubscribes only
        // when a subscription was made.
        if (hero_holder != null)
        {
            hero_holder.AttackAction -= SuckingMana;
        }
        base.DropItem();
    }
}
