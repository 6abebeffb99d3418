/*
 * Defines a left-hand equipment item with durability that fires at a random active monster on
 * every second opened block. InitializeItemData hooks MakeTurn to the global block-open event, and
 * DropItem unhooks it. PerformAttack spends one durability and builds a curved three-point path
 * from the hero to the target. After a short wait, Blast flies a pooled effect along that path,
 * applies damage on arrival, and drops the item once durability runs out. A handler on the global
 * clear-game event sets durability to 5.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using PathologicalGames;

public class MagicWand : ItemData
{
    /// <summary>
    /// Counts opened blocks since the last shot and cycles 1, 2, then goes back to 0.
    /// </summary>
    private int turn;
    /// <summary>
    /// Used only as the denominator of ReturnDurabilityString, for example "7/12".
    /// </summary>
    private int durabilityValueMax = 12;
    private float damage = 1f;

    public MagicWand()
    {
        id = "MagicWand";
        picID = "item_Wand";
        ChanceToDrop = 0.6f;
        haveDurability = true;
        merge = false;
        durabilityValue = 12;
        dungeonItemType = DUNGEONITEMTYPE.leftHand;
        itemCastType = ITEMCASTTYPE.equip;
        dungeonItemUseType = DUNGEONITEMUSETYPE.equipLeft;
        element = ELEMENT.phys;
        Load();
        GlobalController.ClearGameEvent += ()=>{
            RevertDuratation();
        };
        // valsID gets the value damage has now, so later changes to the field are not seen there.
        valsID.Add("@val1", damage);
        TradeItemsData itemData = TradeItemsData.TradeData[this.ToString()];
        sell_value = itemData.sellValue;
        buy_value = itemData.buyValue;
        itemData.isBig = merge;
    }

    public override void InitializeItemData()
    {
        Block.GlobalBlockOpenEvent += MakeTurn;
        GetBuffed = true;
    }

    private void MakeTurn(Block b)
    {
        turn++;
        // On the second opened block the wand attacks; the counter resets even when no monster is
        // present.
        if (turn == 2)
        {
            PerformAttack();
            turn = 0;
        }
    }

    private void PerformAttack()
    {
        // With no active monsters the shot is skipped and no durability is spent.
        if (ObjectMonster.ActiveMonster_list.Count == 0) return;
        durabilityValue--;
        ObjectMonster m = ObjectMonster.ActiveMonster_list[UnityEngine.Random.Range(0, ObjectMonster.ActiveMonster_list.Count)];
        Vector3 vectStart = ObjectHero.Instance.CenterPointTransform.position;
        List<Vector3> ls = new List<Vector3>();
        ls.Add(vectStart);
        // The middle control point is offset by up to 400 units in x and y, which gives each shot
        // a random bend.
        ls.Add(vectStart + new Vector3(UnityEngine.Random.Range(-400,400), UnityEngine.Random.Range(-400, 400), 0));
        ls.Add(m.CenterPointTransform.position);
        GoSpline spline = new GoSpline(ls);
        // Target and path are captured now, and the blast starts 0.41 seconds later.
        Go.Wait(this, 0.41f, (AbstractGoTween obj) =>
        {
            Blast(spline, m);
        });
    }

    private void Blast(GoSpline spline, ObjectMonster m)
    {
        Transform tra_fx = PoolManager.Pools["pool_fx"].Spawn("DoubleFireBallPurple", spline.nodes[0], Quaternion.identity);
        // This 1-second flight matches the 1-second wait below, so damage lands as the effect
        // reaches the last path node.
        Go.to(tra_fx, 1f, new GoTweenConfig().positionPath(spline, false, GoLookAtType.NextPathNode, null).setEaseType(GoEaseType.QuadInOut));
        Go.Wait(this, 1f, (AbstractGoTween obj) =>
        {
            // Deals a fixed 1 physical damage and does not use the damage field.
            m.RecieveDamageAction(new AttackData(1f, ELEMENT.phys , 0f , new List<MODIFIERTYPE>() { MODIFIERTYPE.none }));
            Controller.Instance.ViewEvent(CONTROLLERSTATE.SpawnViewObj, new GenericSpawnArgs("2D_DarkHit_01", string.Empty, spline.nodes[spline.nodes.Count - 1], Quaternion.identity));
            // Durability was already decremented in PerformAttack. At zero or below the equip slot
            // is cleared and DropItem also unhooks MakeTurn.
            if (durabilityValue <= 0)
            {
                btnItem.item = null;
                btnItem.amount = 0;
                btnItem.RenderButton();
                DropItem();
            }
        });

    }

    public override void InitializeObject(ButtonGameItem btnItem)
    {
        // Binds the item to equip slot index 1 and overwrites the passed button.
        this.btnItem = btnItem = ControllerItemsMenu.Instance.list_btnEquipItems[1];
    }

    /// <summary>
    /// Hits back only at monster attackers, with damage rounded and clamped to 0..999 as Piercing.
    /// Each hit costs one durability, and the item drops at exactly zero.
    /// </summary>
    private void Spikes(ObjectCore target, ObjectCore attacker)
    {
        ObjectMonster m = attacker as ObjectMonster;
        if (m == null) return;
        float damageAmount = damage;
        damageAmount = Mathf.Clamp(Mathf.Round(damageAmount), 0.0f, 999);
        m.GetDamageWithoutMiss(new AttackData(damageAmount, ELEMENT.phys, 0, new List<MODIFIERTYPE>() { MODIFIERTYPE.Piercing } ));
        Debug.Log(btnItem);
        durabilityValue--;
        if (durabilityValue == 0)
        {
            btnItem.item = null;
            btnItem.amount = 0;
            btnItem.RenderButton();
            DropItem();
        }
    }

    public override string ReturnDurabilityString()
    {
        return durabilityValue + "/" + durabilityValueMax;
    }

    public override void DropItem()
    {
        base.DropItem();
        Block.GlobalBlockOpenEvent -= MakeTurn;
    }

    private void RevertDuratation()
    {
        durabilityValue = 5;
    }
}
