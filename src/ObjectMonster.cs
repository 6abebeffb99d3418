using I2.Loc;
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// The monster twin of ObjectHero. Block spawns it closed and calls Initialize; OpenEvent wakes it
/// when its block opens. Hits go through the same rules as the hero's (resistance, crit, dodge,
/// block, holy shield), and at 0 HP it dies, reports the kill and leaves its loot.
/// </summary>
public class ObjectMonster : ObjectCore
{
    /// <summary>
    /// Every initialized monster of the floor, opened or not.
    /// </summary>
    public static List<ObjectMonster> AllMonsterList = new List<ObjectMonster>();

    /// <summary>
    /// The opened monsters that are still alive.
    /// </summary>
    public static List<ObjectMonster> ActiveMonster_list = new List<ObjectMonster>();

    [SerializeField]
    public ObjectDataCreature ObjectData = new ObjectDataCreature();

    public MONSTERTYPE monsterType = MONSTERTYPE.normal;
    public UiMonsterBehaviour uiBehaviour;
    public LayerBehaviourMonster uiLayerBehaviour;

    bool isOpened;
    bool blocksNeighbours;
    List<Block> crossedBlocks = new List<Block>();

    public float HP_VALUE
    {
        get { return ObjectData.VitalParameteres.Params["HP"].CurrentValue; }
        set
        {
            Vital hp = ObjectData.VitalParameteres.Params["HP"];
            if (hp.CurrentValue != value)
            {
                // Heals show a green number over the monster.
                if (value > hp.CurrentValue)
                    Controller.Instance.ViewEvent(CONTROLLERSTATE.ShowText, new ShowTextArgs((value - hp.CurrentValue).ToString(), transform.position + new Vector3(-20, 170, 0), TEXTCOLORTYPE.green, "DamageText", gameObject));
                hp.CurrentValue = value;
                if (uiBehaviour != null)
                    uiBehaviour.RenderHPValue(hp.CurrentValue);
                OnHpChangeEvent();
            }
            // Every write that leaves HP at 0 is a death.
            if (hp.CurrentValue <= 0)
                Death();
        }
    }

    protected override void CustomAwake()
    {
        base.CustomAwake();
        uiBehaviour = GetComponent<UiMonsterBehaviour>();
        uiLayerBehaviour = GetComponent<LayerBehaviourMonster>();
    }

    public override ObjectData ReturnObjectData()
    {
        return ObjectData;
    }

    public override float TakeRawDamage()
    {
        return ObjectData.VitalParameteres.Params["AT"].CurrentValue;
    }

    #region init
    /// <summary>
    /// Turns the prefab's stats into vitals, hooks the damage and item events, gives the monster
    /// its input and its traits. With blockNeighbours set, the opened monster blocks the closed
    /// blocks around it until it dies; archers are spawned without it.
    /// </summary>
    public void Initialize(bool blockNeighbours)
    {
        SetValues();
        ObjectData.isFiend = monsterType != MONSTERTYPE.ally;
        AllMonsterList.Add(this);
        // Counted like the kill in Death, so the floor's reward comes when the last one dies.
        if (monsterType != MONSTERTYPE.ally)
            GameController.Instance.dungeonLevel.floors[GameController.Instance.dungeonLevel.currentFloor - 1].monsterAmount++;

        RecieveDamageAction += GetDamage;
        RecieveDamageWithoutMissAction += GetDamageWithoutMiss;

        SkillReciever reciever = GetComponent<SkillReciever>();
        if (reciever != null)
            reciever.selfSignalAction += RecieveItemArguments;

        // Input reads the block the monster stands on, so it is added once Block has placed it.
        if (GetComponent<InputBehaviour>() == null && GetComponent<ParentObject>() != null)
            gameObject.AddComponent<InputMonster>();

        blocksNeighbours = blockNeighbours;
        if (blockNeighbours)
            OpenAction += SetCrosses;

        List<string> traits = ObjectData.ReturnTraits();
        for (int i = 0; i < traits.Count; i++)
        {
            Trait trait;
            if (Trait.traitsDictionary.TryGetValue(traits[i], out trait) && trait.Action != null)
                trait.Action(this);
        }
    }

    /// <summary>
    /// Vitals already present in the data are kept; the rest come from its stat fields.
    /// </summary>
    void SetValues()
    {
        AddVital("HP", ObjectData.HP, 9999);
        AddVital("AT", ObjectData.AT, 999);
        AddVital("CRIT", ObjectData.CRIT, 100);
        AddVital("ACCURACY", ObjectData.ACCURACY, 100);
        AddVital("Dodge", ObjectData.Dodge, 100);
        AddVital("PHYSBLOCK", ObjectData.PHYSBLOCK, 99);
        AddVital("ELEMENTBLOCK", ObjectData.ELEMENTBLOCK, 99);
        AddVital("FIREPROTECTION", ObjectData.FireElement.val, 100);
        AddVital("ICEPROTECTION", ObjectData.IceElement.val, 100);
        AddVital("SHOCKPROTECTION", ObjectData.ShockElement.val, 100);
        AddVital("VENOMPROTECTION", ObjectData.PoisonElement.val, 100);
    }

    void AddVital(string id, float value, float maximum)
    {
        if (!ObjectData.VitalParameteres.Params.ContainsKey(id))
            ObjectData.VitalParameteres.Params.Add(id, new Vital(id, value, maximum));
    }

    /// <summary>
    /// Wakes the monster when its block opens: it joins the active monsters, gets its bar and its
    /// base draw layer, and raises OpenAction with itself. Later calls do nothing.
    /// </summary>
    public void OpenEvent()
    {
        if (isOpened)
            return;
        isOpened = true;
        ActiveMonster_list.Add(this);

        if (uiBehaviour != null)
            uiBehaviour.INITIALIZE(ObjectData.VitalParameteres.Params["HP"].CurrentValue, ObjectData.VitalParameteres.Params["AT"].CurrentValue, monsterType, ObjectData.damageElement);
        if (uiLayerBehaviour != null)
            uiLayerBehaviour.ChangeLayerToBase();

        OpenAction(new EnemryArgs(this));
        OpenActionGlobal(this);
        GameController.Instance.CreatureOpenEvent(this);

        // Marked as met only after the open handlers, which may ask whether it was met before.
        DataController.CurrentData.gameStatistics.ChangeMonsterDiscoverStatus(ObjectData.creature_id, true);
    }
    #endregion

    #region crosses
    /// <summary>
    /// Blocks the closed blocks around the monster's block and marks each with a cross; a blocked
    /// block keeps the state it had in PREV_BLOCKSTATE.
    /// </summary>
    public void SetCrosses(EventArgs args)
    {
        if (!blocksNeighbours || ObjectData.isKilled)
            return;
        ParentObject parentObject = GetComponent<ParentObject>();
        if (parentObject == null || parentObject.parent == null)
            return;

        List<Block> blocks = parentObject.parent.ReturnClosedBlocksByMask(GlobalController.monsterBlockMask1);
        for (int i = 0; i < blocks.Count; i++)
        {
            Block b = blocks[i];
            crossedBlocks.Add(b);
            if (b.BLOCKSTATE == DUNGEONBLOCKSTATE.blocked)
                continue;
            b.PREV_BLOCKSTATE = b.BLOCKSTATE;
            b.BLOCKSTATE = DUNGEONBLOCKSTATE.blocked;
            b.cross = PathologicalGames.PoolManager.Pools["DungeonMisc_pool"].Spawn("cross", b.transform.position - new Vector3(0, 0, 1), Quaternion.identity).GetComponent<CrossScript>();
        }
    }

    /// <summary>
    /// Frees the blocks this monster blocked, except those another opened monster still blocks.
    /// </summary>
    public void RemoveCrosses()
    {
        for (int i = 0; i < crossedBlocks.Count; i++)
        {
            Block b = crossedBlocks[i];
            if (b == null || b.BLOCKSTATE != DUNGEONBLOCKSTATE.blocked)
                continue;
            if (ActiveMonster_list.Exists(_m => _m != this && _m.crossedBlocks.Contains(b)))
                continue;
            b.BLOCKSTATE = b.PREV_BLOCKSTATE;
            if (b.cross != null)
                b.cross.End();
            b.cross = null;
        }
        crossedBlocks.Clear();
    }
    #endregion

    #region Get Hit
    public void GetDamage(EventArgs _args)
    {
        TakeHit(_args as AttackData, true);
    }

    /// <summary>
    /// The same as GetDamage, but the hit cannot be dodged. Nothing strikes after it, so the
    /// effects waiting for the hit (a bomb's) land with it, as after a melee strike.
    /// </summary>
    public void GetDamageWithoutMiss(EventArgs _args)
    {
        TakeHit(_args as AttackData, false);
        GetBuffAferAttackEvent();
    }

    void TakeHit(AttackData args, bool canDodge)
    {
        if (args == null || ObjectData.isKilled)
            return;

        ObjectData attackerData = null;
        if (args.Attacker != null)
            attackerData = args.Attacker.ReturnObjectData();

        float rawValue = args.rawDamage;
        DestructableBehaviour desBeh = GetComponent<DestructableBehaviour>();
        if (desBeh != null)
            rawValue = desBeh.ReturnExtralDamage(args.rawDamage, args.element, ObjectData, attackerData);

        if (ObjectData.EffectStatusList.Contains(MODIFIERTYPE.DeathMark))
            rawValue += 2;
        if (CheckResistance(args.element))
            return;

        bool isCritical = checkForCrit(ref rawValue, args.critChance);
        if (isCritical && args.Attacker != null && args.Attacker == ObjectHero.Instance)
            ObjectHero.Instance.MakeCrit_Event();

        if (canDodge && CheckDodge(isCritical))
        {
            GetMissed(args);
            return;
        }

        rawValue = ReturnDmgReduction(rawValue, args.element);
        if (ObjectData.EffectStatusList.Contains(MODIFIERTYPE.HolyShield))
            rawValue -= 9999;
        rawValue = Mathf.Clamp(rawValue, 0, 999);

        if (rawValue > 0)
            Controller.Instance.ViewEvent(CONTROLLERSTATE.ShowText, new ShowTextArgs(rawValue.ToString(), transform.position + new Vector3(-20, 170, 0), isCritical ? TEXTCOLORTYPE.red : TEXTCOLORTYPE.white, "DamageText", gameObject));
        else
            Controller.Instance.ViewEvent(CONTROLLERSTATE.ShowText, new ShowTextArgs(ScriptLocalization.Get("Effects/eff_blocked"), transform.position + new Vector3(-20, 170, 0), TEXTCOLORTYPE.silverBlue, "EffectText", gameObject));

        HP_VALUE -= rawValue;
        GetHit(args);
        RecieveDamageActionEnd(args);
    }

    /// <summary>
    /// A protection effect of the element absorbs the hit and runs its action. Otherwise the
    /// element's protection is the chance to resist, e.g. 25 resists a quarter of the hits;
    /// physical and untyped hits are never resisted that way. The hit reveals the element's value.
    /// </summary>
    bool CheckResistance(ELEMENT elem)
    {
        MODIFIERTYPE protection = MODIFIERTYPE.none;
        string vital = null;
        switch (elem)
        {
            case ELEMENT.phys:
                protection = MODIFIERTYPE.PhysProtection;
                break;
            case ELEMENT.fire:
                protection = MODIFIERTYPE.FireProtection; vital = "FIREPROTECTION"; ObjectData.FireElement.isHidden = false;
                break;
            case ELEMENT.ice:
                protection = MODIFIERTYPE.IceProtection; vital = "ICEPROTECTION"; ObjectData.IceElement.isHidden = false;
                break;
            case ELEMENT.shock:
                protection = MODIFIERTYPE.ShockProtection; vital = "SHOCKPROTECTION"; ObjectData.ShockElement.isHidden = false;
                break;
            case ELEMENT.venom:
                protection = MODIFIERTYPE.PoisonProtection; vital = "VENOMPROTECTION"; ObjectData.PoisonElement.isHidden = false;
                break;
        }

        Modifier mod = ObjectCoreEffects.Find(_eff => _eff != null && _eff.modifierType == protection);
        if (protection != MODIFIERTYPE.none && mod != null)
        {
            mod.SendTextNotification(mod.modifierEffectText);
            mod.ModifierAction(null);
            return true;
        }

        if (vital != null && ObjectData.VitalParameteres.Params[vital].CurrentValuePointOne >= UnityEngine.Random.value)
        {
            Controller.Instance.ViewEvent(CONTROLLERSTATE.ShowText, new ShowTextArgs(ScriptLocalization.Get("Effects/eff_resist"), CenterPointTransform.position + new Vector3(0, 40, 0), TEXTCOLORTYPE.silverBlue, "EffectText", gameObject));
            return true;
        }
        return false;
    }

    /// <summary>
    /// The chance is in percent; a crit doubles the damage.
    /// </summary>
    bool checkForCrit(ref float damage, float chance)
    {
        if (chance * 0.01f >= UnityEngine.Random.value)
        {
            damage = damage * 2;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Crits always land. Otherwise a roll in 0..101 at or below Dodge avoids the hit.
    /// </summary>
    bool CheckDodge(bool isCritical)
    {
        if (isCritical)
            return false;
        if (UnityEngine.Random.Range(0f, 101f) <= ObjectData.VitalParameteres.Params["Dodge"].CurrentValue)
        {
            Controller.Instance.ViewEvent(CONTROLLERSTATE.ShowText, new ShowTextArgs(ScriptLocalization.Get("Effects/eff_dodged"), transform.position + new Vector3(0, 40, 0), TEXTCOLORTYPE.silverBlue, "EffectText", gameObject));
            return true;
        }
        return false;
    }

    float ReturnDmgReduction(float damage, ELEMENT elem)
    {
        if (elem == ELEMENT.none || elem == ELEMENT.phys)
            return damage - ObjectData.VitalParameteres.Params["PHYSBLOCK"].CurrentValue;
        return damage - ObjectData.VitalParameteres.Params["ELEMENTBLOCK"].CurrentValue;
    }
    #endregion

    #region Death
    /// <summary>
    /// Runs once: the monster is marked killed, the kill is counted, GetDestroyed lets its loot
    /// spawn, and the creature is removed.
    /// </summary>
    void Death()
    {
        if (ObjectData.isKilled)
            return;
        ObjectData.isKilled = true;
        ObjectData.EffectStatusList.Add(MODIFIERTYPE.killed);

        Controller.Instance.ViewEvent(CONTROLLERSTATE.SpawnViewObj, new GenericSpawnArgs("efx_mobDeath", "pool_fx", CenterPointTransform.position, Quaternion.identity));
        if (monsterType != MONSTERTYPE.ally)
            GameController.Instance.GetMonsterKill();
        if (monsterType == MONSTERTYPE.boss)
            GameController.Instance.KillBossEvent();

        GetDestroyed(this);
        GetDestroyedGlobal(this);
        GetDestroyedDirty();
        RemoveCreature();
    }

    /// <summary>
    /// Takes the monster off the field: out of the monster lists, its blocks freed, its bar gone.
    /// The object itself goes a second later, after its loot has spawned.
    /// </summary>
    public override void RemoveCreature()
    {
        ActiveMonster_list.Remove(this);
        AllMonsterList.Remove(this);
        SummonDemon.Allies.Remove(this);
        RemoveCrosses();

        if (uiBehaviour != null && uiBehaviour.currentUi != null)
            uiBehaviour.RemoveBar();

        Go.Wait(this, 1f, (obj) =>
        {
            if (this != null)
                Destroy(gameObject);
        });
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        ActiveMonster_list.Remove(this);
        AllMonsterList.Remove(this);
    }
    #endregion

    #region items and buffs
    /// <summary>
    /// An item or skill used on the monster acts on it; the buff event follows 0.6 s later.
    /// </summary>
    void RecieveItemArguments(EventArgs _args)
    {
        ItemEventArguments args = _args as ItemEventArguments;
        if (args == null)
            return;

        if (args.itemdata != null)
            args.itemdata.TargetCoreAction(this);

        Skill tempSkill = args.skillData;
        if (tempSkill != null)
        {
            tempSkill.TargetAction(this);
            if (tempSkill.CheckItemCanBeUsed(this))
                ButtonGameSkill.selectedSkill.AddValue(-1);
        }

        Go.Wait(this, 0.6f, (obj) =>
        {
            GetBuffEvent();
        });
    }

    public override void ATBuffHandler(float val, string buffType, BUFFHANDLER handler)
    {
        Vital at = ObjectData.VitalParameteres.Params["AT"];
        if (handler == BUFFHANDLER.add)
            at.AddBuff(new VitalBuff(buffType, val));
        else if (handler == BUFFHANDLER.kill)
            at.RemoveBuff(buffType);
        else
            at.RemoveAllBuff(buffType);

        if (uiBehaviour != null)
            uiBehaviour.RenderAtValue(at.CurrentValue, at.BaseValue);
    }

    public override void HPBuffHandler(float val, string buffType, BUFFHANDLER handler)
    {
        Vital hp = ObjectData.VitalParameteres.Params["HP"];
        if (handler == BUFFHANDLER.add)
            hp.AddBuff(new VitalBuff(buffType, val));
        else if (handler == BUFFHANDLER.kill)
            hp.RemoveBuff(buffType);
        else
            hp.RemoveAllBuff(buffType);

        if (uiBehaviour != null)
            uiBehaviour.RenderHPValue(hp.CurrentValue);
        OnHpChangeEvent();
        if (hp.CurrentValue <= 0)
            Death();
    }
    #endregion
}
