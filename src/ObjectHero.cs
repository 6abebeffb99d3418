/*
 * Models the player's hero in combat. An incoming AttackData goes through a fixed pipeline. The
 * Witch hands the hit to a summoned ally; otherwise the damage may be replaced by
 * DestructableBehaviour, gets DeathMark's +2, then faces the element-resist roll, crit doubling, a
 * dodge roll (GetDamage only), flat block, HolyShield, armour absorption and a clamp to 0..999,
 * and the result is subtracted from HP. Every stat is a Vital in
 * ObjectData.VitalParameteres.Params, keyed by string and built by SetValues from saved hero data;
 * wrapper properties for HP, AT, SH, gold and meat push each change to the GUI and raise events.
 * INITIALIZE must be called once before play: it sets the static Instance, builds the vitals,
 * wires the damage and skill delegates, adds skill components and equips saved items. Meat falls
 * at each floor's end; at zero, starvation damage doubles on every further decrease.
 */
using I2.Loc;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using PathologicalGames;
using System;
public class ObjectHero : ObjectCore {
    /// <summary>
    /// Assigned in INITIALIZE and cleared in OnDestroy unless isShallow is set; Death reads its
    /// effect list through this field rather than through this.
    /// </summary>
    public static ObjectHero Instance;
    [SerializeField]
    public ObjectDataHero ObjectData;
    /// <summary>
    /// Every event starts as an empty lambda, so it can be invoked directly without a null check
    /// even when nobody has subscribed.
    /// </summary>
    public System.Action<int> HP_AddedEvent = (a) => { };
    public System.Action<int> HP_MinusEvent = (a) => { };
    public System.Action<int> COINS_SpendEvent = (a) => { };
    public System.Action Eat_Event = () => { };
    public System.Action Death_Event = () => { };
    public System.Action MakeCrit_Event = () => { };
    public System.Action ChargeLoadedEvent = () => { };
    /// <summary>
    /// Gold is stored in the saved game statistics, not on this object, so reads and writes go
    /// straight to DataController.CurrentData.
    /// </summary>
    public int Gold_VALUE {
        get {
            return DataController.CurrentData.gameStatistics.data.coins;
        }
        set {
            // A rise in gold while no game-over menu exists counts as earned: the difference is
            // added to goldEarnedTotal and arrived is passed to the GUI. Example: coins 10 set to
            // 15 adds 5 to goldEarnedTotal. A fall from 15 to 12 instead fires COINS_SpendEvent(3)
            // and plays a random coin sound. Assigning the current value changes no counters but
            // still re-renders slot 1.
            bool arrived = false;
            if ((value > DataController.CurrentData.gameStatistics.data.coins)
                && (Menu_GameOver.Instance == null)) {
                arrived = true;
                DataController.CurrentData.gameStatistics.data.goldEarnedTotal += value - DataController.CurrentData.gameStatistics.data.coins;
            }
            if (value < DataController.CurrentData.gameStatistics.data.coins) {
                COINS_SpendEvent(DataController.CurrentData.gameStatistics.data.coins - value);
                SoundManager.PlaySFX(coinsEfxs[UnityEngine.Random.Range(0, coinsEfxs.Length)]);
            }
            DataController.CurrentData.gameStatistics.data.coins = value;
            HeroGui.use.RenderValue(1, DataController.CurrentData.gameStatistics.data.coins, arrived);
        }
    }
    public HeroSpec spec;
    private bool isDead;

    /// <summary>
    /// Returns true only when the status is in ObjectData.EffectStatusList.
    /// </summary>
    public bool checkEffectStatus(MODIFIERTYPE status) {

        if (ObjectData.EffectStatusList.Contains(status))
            return true;
        return false;
    }


    /// <summary>
    /// List.Find gives the first effect of that type, or null when HeroEffects holds none.
    /// </summary>
    public Modifier ReturnModifier(MODIFIERTYPE status) {
        Modifier TempMod = HeroEffects.Find(_item => _item.modifierType == status);
        return TempMod;
    }
    private string[] coinsEfxs = new string[] { "coin_drop1", "coin_drop2" };


    /// <summary>
    /// Invoked in ReduceByFromArmor's delayed callback after armour points are actually lost;
    /// INITIALIZE may attach the one-time armour tip to it.
    /// </summary>
    private System.Action ArmourPointsAffectedEvent = () => { };
    /// <summary>
    /// When set, OnDestroy leaves the static Instance untouched.
    /// </summary>
    public bool isShallow;
    public UiHeroBehaviour uiBehaviour;


    public List<Modifier> HeroEffects;


    /// <summary>
    /// AddEffect skips the DEBUFFRESIST roll for these ids, so they can't be resisted the way
    /// debuffs can.
    /// </summary>
    private string[] positiveBuffsIds = new string[]{ "BerserkerEff", "AgileEff", "PamphletEff", "RetaliationEff", "HolyShieldEff", "RetributionEff" };

    /// <summary>
    /// Receives the new morale as an int clamped to 0..4; INITIALIZE adds a handler that forwards
    /// it to GameController.ChangeMoraleEvent.
    /// </summary>
    public System.Action<int> HeroMoraleChangeDel = (a) => { };
    public MORALE HeroMorale = MORALE.normal;
    #region Get Hit
    /// <summary>
    /// Bound to RecieveDamageWithoutMissAction. It repeats GetDamage's pipeline without the dodge
    /// roll, delays the "blocked" text by 0.7 s instead of 0.3 s, and first sets KilledPos to the
    /// hero's centre on a lethal hit before an attacking monster can override it.
    /// </summary>
    public void GetDamageWithoutMiss(System.EventArgs _args) {

        // Any argument that isn't AttackData is ignored.
        AttackData args = _args as AttackData;
        if (args == null)
            return;

        ObjectData rawObjectData = null;
        if (args.Attacker != null)
            rawObjectData = args.Attacker.ReturnObjectData();

        // A Witch with summoned demons takes no damage: the whole hit goes to the first ally,
        // which strikes back at the attacker through an AttackEvent when there is one.
        if (this.ObjectData.creature_id == "Witch" && SummonDemon.Allies.Count > 0) {
            SummonDemon.Allies[0].GetDamage(_args);
            if (args.Attacker != null)
                new AttackEvent(SummonDemon.Allies[0].gameObject, args.Attacker.gameObject, AttackEvent.CALLBACKTYPE.DONTCALLBACK, true, 0.001f);
            return;
        }

		// When a DestructableBehaviour is present, its extra-damage calculation replaces the raw
		// damage, using both the hero's and the attacker's object data.
		DestructableBehaviour desBeh = GetComponent<DestructableBehaviour>();
        float rawValue = args.rawDamage;
        if (desBeh != null) {
            rawValue = desBeh.ReturnExtralDamage(args.rawDamage, args.element, ObjectData, rawObjectData);
        }

        if (ReturnObjectData().EffectStatusList.Contains(MODIFIERTYPE.DeathMark))
            rawValue += 2;
        // A successful resist cancels the whole hit, and it is checked before any crit roll; the
        // DeathMark bonus just added is discarded with it.
        if (CheckResistance(args.element))
            return;
        // On a crit, checkForCrit doubles rawValue in place through the ref parameter.
        bool isCritical = checkForCrit(ref rawValue, args.critChance);

        // The flat block can push the value below zero; the clamp further down brings it back to
        // 0.
        rawValue = ReturnDmgReduction(rawValue, args.element);

        // HolyShield subtracts 9999 so the hit ends at 0 after clamping. With spikes, the attacker
        // takes back half of the pre-shield value, rounded up, as physical weapon damage. Example:
        // 7 after block becomes -9992 here, and the reflection is CeilToInt(7 * 0.5) = 4.
        if (ReturnObjectData().EffectStatusList.Contains(MODIFIERTYPE.HolyShield)) {
            rawValue -= 9999;
            if (ReturnObjectData().EffectStatusList.Contains(MODIFIERTYPE.HolyShieldSpikes) && args.Attacker != null) {
                args.Attacker.RecieveDamageAction(new AttackData(Mathf.CeilToInt((rawValue + 9999) * 0.5f), ELEMENT.phys, 0, new List<MODIFIERTYPE> { MODIFIERTYPE.Weapon },this));
            }
        }

        // Armour absorbs what it can unless the hit is a crit, piercing or starvation; see
        // ReduceByFromArmor.
        rawValue = ReduceByFromArmor(args.modifierType, rawValue, isCritical);
        rawValue = Mathf.Clamp(rawValue, 0, 999);

        // Weapon hits show the impact effect and sound even when all damage was absorbed.
        if (args.modifierType.Contains(MODIFIERTYPE.Weapon))
            ShowDamageEffect(isCritical, rawValue);
        if (rawValue > 0) {
            Controller.Instance.ViewEvent(CONTROLLERSTATE.ShowText, new ShowTextArgs(rawValue.ToString(), this.transform.position + (new Vector3(-20, 170, 0)), isCritical ? TEXTCOLORTYPE.red : TEXTCOLORTYPE.white, "DamageText", this.gameObject));
        }
        else {
            Go.Wait(this, 0.7f, (obj) => {
                Controller.Instance.ViewEvent(CONTROLLERSTATE.ShowText, new ShowTextArgs(ScriptLocalization.Get("Effects/eff_blocked"), this.transform.position + (new Vector3(-20, 170, 0)), TEXTCOLORTYPE.silverBlue, "EffectText", this.gameObject));
            });

        }
        // The HP_VAL setter renders the change, raises the HP events and calls GetHit, which runs
        // Death. This happens even for zero damage.
        HP_VAL -= rawValue;

		// Death has already run inside the HP_VAL setter above, so the KilledPos and
		// stats_killedBy written here replace what it stored. Its screenshot is delayed by 0.1 s
		// and so reads the replaced KilledPos.
		if (HP_VAL <= 0) {
            var enemy = args.Attacker as ObjectMonster;
            GameController.Instance.KilledPos = new Vector3(CenterPointTransform.position.x, CenterPointTransform.position.y, 0);
            if (args.Attacker != null) {
                if (enemy != null) {
                    GameController.Instance.stats_killedBy = enemy.ObjectData.creature_id;
                    GameController.Instance.KilledPos = enemy.CenterPointTransform.position;
                    Debug.Log(GameController.Instance.KilledPos);
                }
            }
            if (args.modifierType.Contains(MODIFIERTYPE.Starvation)) {
                GameController.Instance.GenericAchievementEvent(AchievementType.hunger);
                GameController.Instance.stats_killedBy = "Starvation";
            }
        }
        // The element can add a status effect even when the hit dealt no damage.
        CheckExtraDamageEffect(args.element);
        RecieveDamageActionEnd(args);
    }

    /// <summary>
    /// Bound to RecieveDamageAction and also called directly by Meat_VALUE for starvation. Unlike
    /// GetDamageWithoutMiss, it rolls for a dodge after the crit check.
    /// </summary>
    public void GetDamage(System.EventArgs _args) {
        AttackData args = _args as AttackData;
        if (args == null)
            return;

        ObjectData rawObjectData = null;
        if (args.Attacker != null)
            rawObjectData = args.Attacker.ReturnObjectData();

        if (this.ObjectData.creature_id == "Witch" && SummonDemon.Allies.Count > 0) {
            SummonDemon.Allies[0].GetDamage(_args);
            if (args.Attacker != null)
                new AttackEvent(SummonDemon.Allies[0].gameObject, args.Attacker.gameObject, AttackEvent.CALLBACKTYPE.DONTCALLBACK, true, 0.001f);
            return;
        }

        DestructableBehaviour desBeh = GetComponent<DestructableBehaviour>();
        float rawValue = args.rawDamage;
        if (desBeh != null) {
            rawValue = desBeh.ReturnExtralDamage(args.rawDamage, args.element, ObjectData, rawObjectData);
        }
        
        if (ReturnObjectData().EffectStatusList.Contains(MODIFIERTYPE.DeathMark))
            rawValue += 2;
        if (CheckResistance(args.element))
            return;
        bool isCritical = checkForCrit(ref rawValue, args.critChance);
        // Dodge comes after the crit roll because CheckDodge never lets a critical hit be dodged.
        if (CheckDodge(isCritical))
            return;
        rawValue = ReturnDmgReduction(rawValue, args.element);

        if (ReturnObjectData().EffectStatusList.Contains(MODIFIERTYPE.HolyShield)) {
            rawValue -= 9999;
            if (ReturnObjectData().EffectStatusList.Contains(MODIFIERTYPE.HolyShieldSpikes) && args.Attacker != null) {
                args.Attacker.RecieveDamageAction(new AttackData(Mathf.CeilToInt((rawValue + 9999) * 0.5f), ELEMENT.phys, 0, new List<MODIFIERTYPE> { MODIFIERTYPE.Weapon }, this));
            }
        }

        rawValue = ReduceByFromArmor(args.modifierType, rawValue, isCritical);
        rawValue = Mathf.Clamp(rawValue, 0, 999);

        if (args.modifierType.Contains(MODIFIERTYPE.Weapon))
            ShowDamageEffect(isCritical,rawValue);
        if (rawValue > 0) {
            Controller.Instance.ViewEvent(CONTROLLERSTATE.ShowText, new ShowTextArgs(rawValue.ToString(), this.transform.position + (new Vector3(-20, 170, 0)), isCritical?TEXTCOLORTYPE.red:TEXTCOLORTYPE.white, "DamageText", this.gameObject));
        }
        else {
            Go.Wait(this, 0.3f, (obj) => {
                Controller.Instance.ViewEvent(CONTROLLERSTATE.ShowText, new ShowTextArgs(ScriptLocalization.Get("Effects/eff_blocked"), this.transform.position + (new Vector3(-20, 170, 0)), TEXTCOLORTYPE.silverBlue, "EffectText", this.gameObject));
            });
            
        }
            HP_VAL -= rawValue;

        if (HP_VAL <= 0) {
            var enemy = args.Attacker as ObjectMonster;
            if (args.Attacker != null) {
                if (enemy != null) {
                    GameController.Instance.stats_killedBy = enemy.ObjectData.creature_id;
                    GameController.Instance.KilledPos = enemy.CenterPointTransform.position;
                }
            }
            if (args.modifierType.Contains(MODIFIERTYPE.Starvation)) {
                GameController.Instance.GenericAchievementEvent(AchievementType.hunger);
                GameController.Instance.stats_killedBy = "Starvation";
                // Starvation has no attacker, so the death position falls back to the hero's own
                // centre.
                GameController.Instance.KilledPos = CenterPointTransform.position;
            }
        }

        CheckExtraDamageEffect(args.element);
        RecieveDamageActionEnd(args);
    }
    /// <summary>
    /// If MAGICRESIST's CurrentValuePointOne is at least Random.value (0..1), no effect is applied;
    /// a value of 0.3 blocks about 30% of hits. Otherwise fire, ice, shock and venom each try to
    /// add a matching effect at 15% chance with amount 3, and AddEffect's own rolls still apply.
    /// None and phys add nothing.
    /// </summary>
    private void CheckExtraDamageEffect(ELEMENT elem) {
        if (ObjectData.VitalParameteres.Params["MAGICRESIST"].CurrentValuePointOne >= UnityEngine.Random.value)
            return;
        switch (elem) {
            case ELEMENT.fire:
                AddEffect("Burn", 15, 3);
                break;
            case ELEMENT.ice:
                AddEffect("Silence", 15, 3);
                break;
            case ELEMENT.shock:
                AddEffect("Shock", 15, 3);
                break;
            case ELEMENT.venom:
                AddEffect("Blight", 15, 3);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Physical and unelemented hits keep resistValue at -1, which is never at least Random.value,
    /// so they are never resisted. Elemental hits compare the matching protection vital's
    /// CurrentValuePointOne with the same 0..1 roll and show the resist text on success.
    /// </summary>
    private bool CheckResistance(ELEMENT elem) {
        float dice = UnityEngine.Random.value;
        float resistValue = -1;
        switch (elem) {
            case ELEMENT.none:
                resistValue = -1;
                break;
            case ELEMENT.phys:
                resistValue = -1;
                break;
            case ELEMENT.fire:
                resistValue = ObjectData.VitalParameteres.Params["FIREPROTECTION"].CurrentValuePointOne;
                break;
            case ELEMENT.ice:
                resistValue = ObjectData.VitalParameteres.Params["ICEPROTECTION"].CurrentValuePointOne;
                break;
            case ELEMENT.shock:
                resistValue = ObjectData.VitalParameteres.Params["SHOCKPROTECTION"].CurrentValuePointOne;
                break;
            case ELEMENT.venom:
                resistValue = ObjectData.VitalParameteres.Params["VENOMPROTECTION"].CurrentValuePointOne;
                break;
            default:
                break;
        }
        if (resistValue >= dice) {
            Controller.Instance.ViewEvent(CONTROLLERSTATE.ShowText, new ShowTextArgs(ScriptLocalization.Get("Effects/eff_resist"), CenterPointTransform.position + (new Vector3(0, 40, 0)), TEXTCOLORTYPE.silverBlue, "EffectText", this.gameObject));
            return true;
        }

        return false;
    }
    /// <summary>
    /// Flat subtraction: PHYSBLOCK for none and phys, ELEMENTBLOCK for the four elements. Example:
    /// 10 fire damage with ELEMENTBLOCK 3 gives 7. Elements outside the switch pass through
    /// unchanged.
    /// </summary>
    private float ReturnDmgReduction(float damage, ELEMENT elem) {
        switch (elem) {
            case ELEMENT.none:
                damage -= ReturnObjectData().VitalParameteres.Params["PHYSBLOCK"].CurrentValue;
                break;
            case ELEMENT.phys:
                damage -= ReturnObjectData().VitalParameteres.Params["PHYSBLOCK"].CurrentValue;
                break;
            case ELEMENT.fire:
                damage -= ReturnObjectData().VitalParameteres.Params["ELEMENTBLOCK"].CurrentValue;
                break;
            case ELEMENT.ice:
                damage -= ReturnObjectData().VitalParameteres.Params["ELEMENTBLOCK"].CurrentValue;
                break;
            case ELEMENT.shock:
                damage -= ReturnObjectData().VitalParameteres.Params["ELEMENTBLOCK"].CurrentValue;
                break;
            case ELEMENT.venom:
                damage -= ReturnObjectData().VitalParameteres.Params["ELEMENTBLOCK"].CurrentValue;
                break;
            default:
                break;
        }
        return damage;
    }
    /// <summary>
    /// Crits are never dodged. Otherwise a float roll in 0..101 at or below the Dodge value dodges,
    /// so Dodge 20 succeeds roughly 20 times in 101 and shows the dodged text.
    /// </summary>
    protected bool CheckDodge(bool isCritical) {
        if (isCritical)
            return false;
        if (UnityEngine.Random.Range(0f,101f) <= ReturnVital("Dodge").CurrentValue) {
            Controller.Instance.ViewEvent(CONTROLLERSTATE.ShowText, new ShowTextArgs(ScriptLocalization.Get("Effects/eff_dodged"), this.transform.position + (new Vector3(0, 40, 0)), TEXTCOLORTYPE.silverBlue, "EffectText", this.gameObject));
            return true;
        }
        return false;
    }
    #endregion
    #region fields
    /// <summary>
    /// Damage dealt when meat is at zero. Meat_VALUE doubles it on each zero-meat assignment and
    /// resets it to 0 when meat is positive.
    /// </summary>
    public float starvationStrength;
    /// <summary>
    /// Backing field for Meat_VALUE, kept within 0..99.
    /// </summary>
    private int _meatValue;
    public float BASE_HPVALUE {
        get {
            return this.ObjectData.VitalParameteres.Params["HP"].BaseValue;
        }
        set {
            this.ObjectData.VitalParameteres.Params["HP"].BaseValue = value;
        }
    }
    /// <summary>
    /// The setter works only when the value differs. A gain shows green text and fires
    /// HP_AddedEvent with the difference truncated to int; a loss spawns a blood effect beside the
    /// HP text and fires HP_MinusEvent. It then stores the value and renders it against the
    /// adjusted base.
    /// </summary>
    public float HP_VAL {
        get {
            return this.ObjectData.VitalParameteres.Params["HP"].CurrentValue;
        }
        set {
            if (this.ObjectData.VitalParameteres.Params["HP"].CurrentValue != value) {
                if (value > this.ObjectData.VitalParameteres.Params["HP"].CurrentValue) {
                    float diff = value - this.ObjectData.VitalParameteres.Params["HP"].CurrentValue;
                    Controller.Instance.ViewEvent(CONTROLLERSTATE.ShowText, new ShowTextArgs(diff.ToString(), this.transform.position + (new Vector3(-20, 170, 0)), TEXTCOLORTYPE.green, "DamageText", this.gameObject));
                    HP_AddedEvent((int)diff);
                } else if (value < this.ObjectData.VitalParameteres.Params["HP"].CurrentValue) {
                    PathologicalGames.PoolManager.Pools["pool_fx"].Spawn("eff_aparkBlood", uiBehaviour.tmesh_hp.transform.position - new Vector3(60, 10, 0), Quaternion.identity);
                    HP_MinusEvent(((int)(this.ObjectData.VitalParameteres.Params["HP"].CurrentValue - value)));
                }

                this.ObjectData.VitalParameteres.Params["HP"].CurrentValue = value;
                GetComponent<UiHeroBehaviour>().RenderHP(this.ObjectData.VitalParameteres.Params["HP"].CurrentValue, this.ObjectData.VitalParameteres.Params["HP"].adjustedBaseValue);
            }
            // GetHit runs on every assignment, changed or not, so Death is checked each time;
            // Death returns early while HP is above 0 or once the hero is dead.
            GetHit(null);
        }
    }
    /// <summary>
    /// Current attack value; the HP bar and AT text are re-rendered only when it changes.
    /// </summary>
    public float AT_VAL {
        get {
            return this.ObjectData.VitalParameteres.Params["AT"].CurrentValue;

        }
        set {
            if (this.ObjectData.VitalParameteres.Params["AT"].CurrentValue != value) {
                this.ObjectData.VitalParameteres.Params["AT"].CurrentValue = value;
                GetComponent<UiHeroBehaviour>().RenderAT(this.ObjectData.VitalParameteres.Params["AT"].CurrentValue, this.ObjectData.VitalParameteres.Params["AT"].adjustedBaseValue);
            }
        }
    }
    /// <summary>
    /// Armour points. Raising SH above its _valueBase raises the base to match, so the maximum
    /// grows with it. Example: SH 5, base 5, set to 8 gives diff 3, base 8 and a silver "3". A
    /// decrease spawns a metal spark; rendering always uses 999 as the maximum.
    /// </summary>
    public float SH_VAL {
        get {
            return this.ObjectData.VitalParameteres.Params["SH"].CurrentValue;

        }
        set {
            float diff = 0;
            if (this.ObjectData.VitalParameteres.Params["SH"].CurrentValue != value) {
                if (value > this.ObjectData.VitalParameteres.Params["SH"].CurrentValue) {
                    diff = value - this.ObjectData.VitalParameteres.Params["SH"].CurrentValue;

                }
                if (value > ReturnVital("SH")._valueBase) {
                    float max_diff=value - this.ObjectData.VitalParameteres.Params["SH"]._valueBase;
                    ReturnVital("SH")._valueBase += max_diff;
                }
                if (value < this.ObjectData.VitalParameteres.Params["SH"].CurrentValue) {
                    PathologicalGames.PoolManager.Pools["pool_fx"].Spawn("eff_sparkMetall", uiBehaviour.tmesh_sh.transform.position - new Vector3(40, 0, 0), Quaternion.identity);
                }
                if (diff!=0)
                    Controller.Instance.ViewEvent(CONTROLLERSTATE.ShowText, new ShowTextArgs(diff.ToString(), this.transform.position + (new Vector3(70, 0, 0)), TEXTCOLORTYPE.silver, "DamageText", this.gameObject));
                this.ObjectData.VitalParameteres.Params["SH"].CurrentValue = value;
                GetComponent<UiHeroBehaviour>().RenderSH(this.ObjectData.VitalParameteres.Params["SH"].CurrentValue, 999);
            }
        }
    }

    private void Update() {
       
    }
    /// <summary>
    /// Returns the damage left after armour. Starvation passes through untouched. A non-positive
    /// value returns 0, and crits, piercing hits or zero armour return the value unchanged.
    /// Otherwise armour absorbs up to SH_VAL. Example: 5 damage against SH 3 leaves 2 and rolls 3
    /// times; 2 damage against SH 3 leaves 0 and rolls twice.
    /// </summary>
    private float ReduceByFromArmor(List<MODIFIERTYPE> mod,float val,bool isCritical ) {
        if (mod.Contains(MODIFIERTYPE.Starvation))
            return val;
        float reducedValue = val;
        if (reducedValue <= 0)
            return 0;
        if (isCritical)
            return reducedValue;
        if (mod.Contains(MODIFIERTYPE.Piercing))
            return reducedValue;
        if (SH_VAL == 0)
            return reducedValue;
        float newVal = (reducedValue) - SH_VAL;
        float DamageReductionValue = 0;
        if (newVal >= 0)
            DamageReductionValue = SH_VAL;
        else
            DamageReductionValue = reducedValue;

        Vital durability = this.ObjectData.VitalParameteres.Params["DURABILITY"];
        float valReduced = 0;
        // One roll per absorbed point. A roll above DURABILITY costs one armour point, so
        // DURABILITY 40 loses each point roughly 60% of the time.
        while (DamageReductionValue != 0) {
            if (UnityEngine.Random.Range(0f, 101f) > durability.CurrentValue) {
                valReduced++;
            }
            DamageReductionValue--;
        }
        Transform TempFX;
        // The armour loss is applied only after the 0.6 s grey-flow tween, so a second hit within
        // that window still sees the old SH_VAL.
        if (valReduced > 0) {
            TempFX = PoolManager.Pools["pool_fx"].Spawn("efx_greyFlow", CenterPointTransform.position, Quaternion.identity) as Transform;
            Go.to(TempFX, 0.6f, new GoTweenConfig().position(GetComponent<UiHeroBehaviour>().tmesh_sh.transform.position - new Vector3(40, 0, 0)).setEaseType(GoEaseType.SineOut));
            Go.Wait(this, 0.6f, (obj) => {
                SH_VAL -= valReduced;
                ArmourPointsAffectedEvent();
                string[] SFX = { "hit_shield_01", "hit_shield_02", "hit_shield_03", "armor_hit _1" };
                 SoundManager.PlaySFX(SFX[UnityEngine.Random.Range(0, 4)]);
            });
        }
        if (newVal >= 0)
            return newVal;
        else
            return 0;



    }
    /// <summary>
    /// chance is a percentage: 25 becomes 0.25 and is compared with Random.value. On success the
    /// damage is doubled in place.
    /// </summary>
    private bool checkForCrit(ref float damage, float chance) {
        if (chance*0.01f >= UnityEngine.Random.value) {
            damage = damage * 2;
            return true;

        }
        return false;
    }
    /// <summary>
    /// A crit spawns the critical effect, shakes the main camera after 0.1 s and plays the meat
    /// hit; other hits spawn the normal effect with one of three metal sounds. Both effects land at
    /// a random offset above the hero.
    /// </summary>
    private void ShowDamageEffect(bool isCritical,float calculatedDamage) {

		if (isCritical) {
            PoolManager.Pools["pool_fx"].Spawn("attack_critical", this.transform.position - new Vector3(UnityEngine.Random.Range(-20, 20), -90 + UnityEngine.Random.Range(-40, 40), -20), Quaternion.identity);
            Go.to(Camera.main.transform, 0.34f, new GoTweenConfig().shake(new Vector3(UnityEngine.Random.Range(-20, 21), UnityEngine.Random.Range(-20, 21), 0)).setEaseType(GoEaseType.SineIn).setDelay(0.1f));
            SoundManager.PlaySFX("hit_meat1");
		} else {
            PoolManager.Pools["pool_fx"].Spawn("effect_attack", this.transform.position - new Vector3(UnityEngine.Random.Range(-20, 20), -90 + UnityEngine.Random.Range(-40, 40), -20), Quaternion.identity);
            string[] sounds = { "hit_metal_01", "hit_metal_02", "hit_metal_03" };
            SoundManager.PlaySFX(sounds[UnityEngine.Random.Range(0, 3)]);
		}
	}
    #endregion
    #region hero_init
    /// <summary>
    /// Cached by INITIALIZE and used to raise or restore the hero's render layer while a friendly
    /// skill or item is being aimed.
    /// </summary>
    LayerBehaviourHero uiLayerBehaviour;
    /// <summary>
    /// Order matters here. SetValues must build the vitals before INITIALIZEGUI reads HP, AT and
    /// SH, and spec, which is set in OnEnable, must exist before AddAllSkills. Death joins GetHit
    /// only at the very end, so HP changes made during setup, such as starvation from a zero
    /// default meat value, don't trigger death handling.
    /// </summary>
    public void INITIALIZE() {
        Go.Wait(this, 6, delegate (AbstractGoTween obj) {
            if (CenterPointTransform != null)
                CenterPointTransform.position = CenterPointTransform.position;
            else
                CenterPointTransform.position = selfTransform.GetCentroid();
        });
        Instance = this;
        SetValues();
        GameController.Instance.EndFloorEvents += DecreaseMeat;
        HeroMoraleChangeDel += (val) => GameController.Instance.ChangeMoraleEvent(val);
        GetComponent<UiHeroBehaviour>().enabled = true;
        INITIALIZEGUI();
        AddAllSkills();
        MakeCrit_Event += () => {
            PlayRandomSound("FightQuote");
        };
        gameObject.AddComponent<InputHero>();
        uiLayerBehaviour = this.GetComponent<LayerBehaviourHero>();
        GetComponent<SkillReciever>().selfSignalAction += RecieveItemArguments;
        RecieveDamageAction += GetDamage;
        RecieveDamageWithoutMissAction += GetDamageWithoutMiss;
        GetComponent<SkillReciever>().selfSignalOpenAction += GetReadyForSkillUsage;
        GetComponent<SkillReciever>().selfSignalCloseAction += DeactivateSkillUsage;
        // The armour tip is checked again when the event fires and then marked as seen, so the tip
        // menu opens only on the first armour loss.
        if ((GameController.Instance.dungeonLevel.nameID != null) && (!DataController.CurrentData.GetGameState("tip_armor"))) {
                ArmourPointsAffectedEvent += delegate {
                    bool state = DataController.CurrentData.GetGameState("tip_armor");
                        if (!state) {
                            AdvanceSingleton<GlobalController>.Instance.AddMenu("tip_armor");
                        DataController.CurrentData.SetGameState("tip_armor",true);
                    }
                       
                };
            
        }
        // After 5 s the centre point is moved to the transform's centroid and copied into
        // DestructableBehaviour's centre point, which effect and text positions rely on.
        Go.Wait(this, 5, delegate (AbstractGoTween obj) {
            CenterPointTransform.position = this.transform.GetCentroid();
            GetComponent<DestructableBehaviour>().CenterPointTransform.position = CenterPointTransform.position;
        });


        // Saved equipment is placed back into its slots: the weapon into the RightHand slot, then
        // armor into Armor and the artifact into Relic. Only the first item of each type is used,
        // and each is initialised after being slotted.
        ItemData weaponItem = DataController.CurrentData.current_hero.GetHeroItemsList().Find(_item => _item.dungeonItemType == DUNGEONITEMTYPE.weapon);
        if (weaponItem != null) {
            ButtonGameItem rightWeaponSlot = ControllerItemsMenu.Instance.list_btnEquipItems.Find(_equipBtn => _equipBtn.equipType == EQUIPTYPE.RightHand);
            rightWeaponSlot.SetItemEquipSlot(weaponItem);
            weaponItem.InitializeItemData();
        }

        weaponItem = DataController.CurrentData.current_hero.GetHeroItemsList().Find(_item => _item.dungeonItemType == DUNGEONITEMTYPE.armor);
        if (weaponItem != null) {
            ButtonGameItem rightWeaponSlot = ControllerItemsMenu.Instance.list_btnEquipItems.Find(_equipBtn => _equipBtn.equipType == EQUIPTYPE.Armor);
            rightWeaponSlot.SetItemEquipSlot(weaponItem);
            weaponItem.InitializeItemData();
        }

        weaponItem = DataController.CurrentData.current_hero.GetHeroItemsList().Find(_item => _item.dungeonItemType == DUNGEONITEMTYPE.artifact);
        if (weaponItem != null) {
            ButtonGameItem rightWeaponSlot = ControllerItemsMenu.Instance.list_btnEquipItems.Find(_equipBtn => _equipBtn.equipType == EQUIPTYPE.Relic);
            rightWeaponSlot.SetItemEquipSlot(weaponItem);
            weaponItem.InitializeItemData();
        }
        // Registered last, so Death runs whenever the HP_VAL setter fires GetHit from this point
        // on.
        GetHit += Death;
    }
    public void INITIALIZEGUI() {
        GetComponent<UiHeroBehaviour>().INITIALIZE(HP_VAL, AT_VAL, SH_VAL);
    }
    /// <summary>
    /// Each id from spec is added as a component by type name, so every id must name a component
    /// type.
    /// </summary>
    private void AddAllSkills() {
        string[] skills = spec.ReturnSkillIds();
        for (int i = 0; i < skills.Length; i++) {
            gameObject.AddComponent(skills[i]);
        }
    }
    public Vital ReturnVital(string id) {
        return this.ObjectData.VitalParameteres.Params[id];
    }
    #region recieve item arguments
    /// <summary>
    /// The hero's raw attack damage is simply its current AT.
    /// </summary>
    public override float TakeRawDamage() {
        return AT_VAL;
    }


    /// <summary>
    /// Handles SkillReciever's self signal. An item applies TargetCoreAction to the hero. A skill
    /// applies TargetAction and, if it can still be used, takes one use off the selected skill
    /// button. GetBuffEvent fires 0.6 s later in either case.
    /// </summary>
    void RecieveItemArguments(System.EventArgs _args) {
        ItemEventArguments args = _args as ItemEventArguments;
        if (args == null) {
            return;
        }


        ItemData tempItem = args.itemdata;
        if (tempItem != null) {
            tempItem.TargetCoreAction(this);
        }
        Skill tempSkill = args.skillData;
        if (tempSkill != null) {
            tempSkill.TargetAction(this);
            ButtonGameSkill tempButton = ButtonGameSkill.selectedSkill;
            if (tempSkill.CheckItemCanBeUsed(this))
                tempButton.AddValue(-1);
        }
        Go.Wait(this, 0.6f, delegate (AbstractGoTween obj) {
            GetBuffEvent();

        });
    }
    #endregion
    #region input stuff
    /// <summary>
    /// Only a selected single-friendly skill or item moves the hero onto the "creature" layer and
    /// raises its sorting (6, 25) so it can be clicked as a target. DeactivateSkillUsage restores
    /// the layer through ChangeLayerToBase.
    /// </summary>
    void GetReadyForSkillUsage() {
        if (ButtonGameSkill.selectedSkill == null && ButtonGameItem.selectedItem == null)
            return;
        if (ButtonGameSkill.selectedSkill != null)
            if (ButtonGameSkill.selectedSkill.skill.skillUseType == SKILLUSETYPE.singleFriendly) {
                uiLayerBehaviour.ChangeLayer(6, 25);
                this.gameObject.layer = LayerMask.NameToLayer("creature");
            }

        if (ButtonGameItem.selectedItem != null)
            if (ButtonGameItem.selectedItem.item != null)
                if (ButtonGameItem.selectedItem.item.dungeonItemUseType == DUNGEONITEMUSETYPE.singleFriendly) {
                    uiLayerBehaviour.ChangeLayer(6, 25);
                    this.gameObject.layer = LayerMask.NameToLayer("creature");
                }

    }
    void DeactivateSkillUsage() {
        uiLayerBehaviour.ChangeLayerToBase();
    }
    #endregion

    #region add buffs
    /// <summary>
    /// add attaches a named VitalBuff to AT, kill removes that buff, and any other handler removes
    /// all buffs of that type. The AT display is then re-rendered against BaseValue rather than
    /// adjustedBaseValue.
    /// </summary>
    public override void ATBuffHandler(float val, string buffType, ObjectCore.BUFFHANDLER handler) {
        ObjectDataCreature rawObjectData = ReturnObjectData() as ObjectDataCreature;
        if (handler == ObjectCore.BUFFHANDLER.add) {

            rawObjectData.VitalParameteres.Params["AT"].AddBuff(new VitalBuff(buffType, val));
        } else if (handler == ObjectCore.BUFFHANDLER.kill) {
            rawObjectData.VitalParameteres.Params["AT"].RemoveBuff(buffType);

        } else {
            rawObjectData.VitalParameteres.Params["AT"].RemoveAllBuff(buffType);
        }

        GetComponent<UiHeroBehaviour>().RenderAT(this.ObjectData.VitalParameteres.Params["AT"].CurrentValue, this.ObjectData.VitalParameteres.Params["AT"].BaseValue);


    }
    /// <summary>
    /// Same add/kill/remove-all handling as ATBuffHandler, applied to HP, then the HP display is
    /// re-rendered.
    /// </summary>
    public override void HPBuffHandler(float val, string buffType, ObjectCore.BUFFHANDLER handler) {
        ObjectDataCreature rawObjectData = ReturnObjectData() as ObjectDataCreature;
        if (handler == ObjectCore.BUFFHANDLER.add) {
            rawObjectData.VitalParameteres.Params["HP"].AddBuff(new VitalBuff(buffType, val));
        } else if (handler == ObjectCore.BUFFHANDLER.kill) {
            rawObjectData.VitalParameteres.Params["HP"].RemoveBuff(buffType);
        } else {
            rawObjectData.VitalParameteres.Params["HP"].RemoveAllBuff(buffType);
        }


        GetComponent<UiHeroBehaviour>().RenderHP(this.ObjectData.VitalParameteres.Params["HP"].CurrentValue, this.ObjectData.VitalParameteres.Params["HP"].BaseValue);
    }
    #endregion
    //sound quotes
    public void PlayRandomSound(string QuoteType) {
       // When spec has no quote of the requested type, the call stays silent.
       string ID= spec.GetRandomQuoteID(QuoteType);
        if (ID == null) return;
        SoundManager.PlaySFX(ID);
    }
    #endregion
    /// <summary>
    /// Any decrease fires Eat_Event, even one from 0 to -1 that the clamp keeps at 0. At zero meat,
    /// strength 0 becomes 1 and is then doubled to 2 with no damage. Later decreases deal 2, then
    /// 4, then 8 starvation damage, each through GetDamage. Any positive meat value resets the
    /// strength to 0.
    /// </summary>
    public int Meat_VALUE {
        get {
            return _meatValue;
        }
        set {
            if (value < _meatValue) {
                Eat_Event();
            }
            _meatValue = Mathf.Clamp(value, 0, 99);
            int TempGuiVal = Mathf.Clamp(_meatValue, 0, 99);
            HeroGui.use.RenderValue(2, TempGuiVal);

            if (_meatValue == 0) {
                if (starvationStrength > 0) {
                    // Starvation passes ELEMENT.none and a null attacker, so it can't be resisted
                    // and bypasses armour; GetDamage's dodge roll still applies.
                    GetDamage(new AttackData(starvationStrength, ELEMENT.none, 0, new List<MODIFIERTYPE> { MODIFIERTYPE.Starvation }, null));
                    Go.Wait(this, 0.6f, delegate (AbstractGoTween obj) {
                        Controller.Instance.ViewEvent(CONTROLLERSTATE.ShowText, new ShowTextArgs(ScriptLocalization.Get("Effects/eff_starvation"), CenterPointTransform.position + (new Vector3(0, 80, 0)), TEXTCOLORTYPE.silver, "EffectText", this.gameObject));

                    });




                } else {
                    starvationStrength = 1;

                }
                starvationStrength = starvationStrength * 2f;
            } else {
                starvationStrength = 0;
            }
        }
    }

    /// <summary>
    /// Subscribed to EndFloorEvents in INITIALIZE; tavern floors cost no meat.
    /// </summary>
    public void DecreaseMeat() {
        if (GameController.Instance.dungeonLevel.ReturnFloor().floorType == DUNGEONFLOORTYPE.tavern)
            return;
        Meat_VALUE -= 1;


    }
    /// <summary>
    /// Forces morale to 2 and notifies listeners.
    /// </summary>
    public void SetMoraleNeutral() {
        int TempValue = 2;
        HeroMorale = (MORALE)TempValue;
        HeroMoraleChangeDel(TempValue);
    }
    
    /// <summary>
    /// While NeutralMask is active, every change resets morale to neutral. Otherwise the change is
    /// added and clamped to 0..4, so morale 3 with +2 becomes 4.
    /// </summary>
    public void ChangeMorale(int val) {
        if (ObjectData.EffectStatusList.Contains(MODIFIERTYPE.NeutralMask)) {
            SetMoraleNeutral();
        } else {
            int TempValue = Mathf.Clamp((int)HeroMorale + val, 0, 4);
            HeroMorale = (MORALE)TempValue;
            HeroMoraleChangeDel(TempValue);
        }

    }
    /// <summary>
    /// Sets morale to an absolute value clamped to 0..4, then notifies listeners.
    /// </summary>
    public void SetMorale(int val) {
        int TempValue = Mathf.Clamp(val, 0, 4);
        HeroMorale = (MORALE)TempValue;
        HeroMoraleChangeDel(TempValue);
    }

    /// <summary>
    /// Builds every hero vital from saved hero data. Most start from hVals' adjustedBaseValue plus
    /// the bonus from equipped items. HP adds red crystals and SH adds green crystals, and HP and
    /// AT also add blessing totals. Some vitals start from fixed numbers instead.
    /// </summary>
    private void SetValues() {
       

        float HP_BLESSING = 0;
        float AT_BLESSING = 0;
        // Blessings are summed only for a fresh run; when GameController reports a loaded game
        // they stay 0.
        if (!GameController.Instance.IsLoaded) {
            for (int i = 0; i < DataController.CurrentData.current_hero.HPBLESSING.Count; i++) {
                HP_BLESSING += DataController.CurrentData.current_hero.HPBLESSING[i];
                Debug.Log(HP_BLESSING);
            }
            for (int i = 0; i < DataController.CurrentData.current_hero.ATBLESSING.Count; i++) {
                AT_BLESSING += DataController.CurrentData.current_hero.ATBLESSING[i];
            }
        }
        this.ObjectData.VitalParameteres.Params.Add("HP", new Vital("HP", (DataController.CurrentData.current_hero.hVals["HP"].adjustedBaseValue + DataController.CurrentData.current_hero.ReturnValuesWithItems(VITALTYPE.HP) + DataController.CurrentData.gameStatistics.data.redCrystals) + HP_BLESSING, 9999, ""));
        this.ObjectData.VitalParameteres.Params.Add("AT", new Vital("AT", (DataController.CurrentData.current_hero.hVals["AT"].adjustedBaseValue) + DataController.CurrentData.current_hero.ReturnValuesWithItems(VITALTYPE.AT) + AT_BLESSING, 365, ""));
        this.ObjectData.VitalParameteres.Params.Add("SH", new Vital("SH", (DataController.CurrentData.current_hero.hVals["SH"].adjustedBaseValue) + DataController.CurrentData.current_hero.ReturnValuesWithItems(VITALTYPE.SH) + DataController.CurrentData.gameStatistics.data.greenCrystals, 999, ""));
        this.ObjectData.VitalParameteres.Params.Add("CRIT", new Vital("CRIT", DataController.CurrentData.current_hero.hVals["CRIT"].adjustedBaseValue + DataController.CurrentData.current_hero.ReturnValuesWithItems(VITALTYPE.CRIT), 50, "%"));
        this.ObjectData.VitalParameteres.Params.Add("CRITRATE", new Vital("CRITRATE", DataController.CurrentData.current_hero.hVals["CRITRATE"].adjustedBaseValue + DataController.CurrentData.current_hero.ReturnValuesWithItems(VITALTYPE.CritRate), 10, "x"));
        this.ObjectData.VitalParameteres.Params.Add("GoldBonus", new Vital("GoldBonus", DataController.CurrentData.current_hero.hVals["GoldBonus"].adjustedBaseValue, 75, "x"));
        this.ObjectData.VitalParameteres.Params.Add("LootLuck", new Vital("LootLuck", 5, 50, "%"));
        this.ObjectData.VitalParameteres.Params.Add("WisdomSkills", new Vital("WisdomSkills", 5, 50, "%"));

        this.ObjectData.VitalParameteres.Params.Add("Dodge", new Vital("Dodge", DataController.CurrentData.current_hero.hVals["Dodge"].adjustedBaseValue + DataController.CurrentData.current_hero.ReturnValuesWithItems(VITALTYPE.Dodge), 75, "%"));
        this.ObjectData.VitalParameteres.Params.Add("Discount", new Vital("Discount", 0, 100, ""));
        this.ObjectData.VitalParameteres.Params.Add("PHYSBLOCK", new Vital("PHYSBLOCK", 0, 85, ""));
        this.ObjectData.VitalParameteres.Params.Add("ELEMENTBLOCK", new Vital("ELEMENTBLOCK", 0, 85, ""));
        this.ObjectData.VitalParameteres.Params.Add("PHYSPROTECTION", new Vital("PHYSPROTECTION", 0, 60, "%"));
        this.ObjectData.VitalParameteres.Params.Add("FIREPROTECTION", new Vital("FIREPROTECTION", 0, 60, "%"));
        this.ObjectData.VitalParameteres.Params.Add("ICEPROTECTION", new Vital("ICEPROTECTION", 0, 60, "%"));
        this.ObjectData.VitalParameteres.Params.Add("SHOCKPROTECTION", new Vital("SHOCKPROTECTION", 0, 60, "%"));
        this.ObjectData.VitalParameteres.Params.Add("VENOMPROTECTION", new Vital("VENOMPROTECTION", 0, 60, "%"));
        this.ObjectData.VitalParameteres.Params.Add("HPTAVERNRESTORE", new Vital("HPTAVERNRESTORE", 3, 100, ""));
        this.ObjectData.VitalParameteres.Params.Add("Block", new Vital("Block", DataController.CurrentData.current_hero.hVals["Block"].adjustedBaseValue+DataController.CurrentData.current_hero.ReturnValuesWithItems(VITALTYPE.Block), 75, ""));
        this.ObjectData.VitalParameteres.Params.Add("PHYSBONUS", new Vital("PHYSBONUS", 0, 100, ""));
        this.ObjectData.VitalParameteres.Params.Add("FIREBONUS", new Vital("FIREBONUS", 0, 100, ""));
        this.ObjectData.VitalParameteres.Params.Add("ICEBONUS", new Vital("ICEBONUS", 0, 100, ""));
        this.ObjectData.VitalParameteres.Params.Add("SHOCKBONUS", new Vital("SHOCKBONUS", 0, 100, ""));
        this.ObjectData.VitalParameteres.Params.Add("VENOMBONUS", new Vital("VENOMBONUS", 0, 100, ""));
        this.ObjectData.VitalParameteres.Params.Add("UndeadDamageBonus", new Vital("UndeadDamageBonus", DataController.CurrentData.current_hero.hVals["UndeadDamageBonus"].adjustedBaseValue, 100, ""));
        this.ObjectData.VitalParameteres.Params.Add("GreenskinDamageBonus", new Vital("GreenskinDamageBonus", DataController.CurrentData.current_hero.hVals["GreenskinDamageBonus"].adjustedBaseValue, 100, ""));
        this.ObjectData.VitalParameteres.Params.Add("SandskinDamageBonus", new Vital("SandskinDamageBonus", DataController.CurrentData.current_hero.hVals["SandskinDamageBonus"].adjustedBaseValue, 100, ""));
        this.ObjectData.VitalParameteres.Params.Add("ACCURACY", new Vital("ACCURACY", DataController.CurrentData.current_hero.hVals["ACCURACY"].adjustedBaseValue, 100, "%"));
        this.ObjectData.VitalParameteres.Params.Add("DURABILITY", new Vital("DURABILITY", DataController.CurrentData.current_hero.hVals["DURABILITY"].adjustedBaseValue + DataController.CurrentData.current_hero.ReturnValuesWithItems(VITALTYPE.DURABILITY), 65, ""));
        this.ObjectData.VitalParameteres.Params.Add("MAGICRESIST", new Vital("MAGICRESIST", DataController.CurrentData.current_hero.hVals["MAGICRESIST"].adjustedBaseValue + DataController.CurrentData.current_hero.ReturnValuesWithItems(VITALTYPE.MAGICRESIST), 75, ""));
        this.ObjectData.VitalParameteres.Params.Add("DEBUFFRESIST", new Vital("DEBUFFRESIST", DataController.CurrentData.current_hero.hVals["DEBUFFRESIST"].adjustedBaseValue + DataController.CurrentData.current_hero.ReturnValuesWithItems(VITALTYPE.DEBUFFRESIST), 75, "%"));

        this.ObjectData.VitalParameteres.Params.Add("Wisdom", new Vital("Wisdom", DataController.CurrentData.current_hero.hVals["Wisdom"].adjustedBaseValue, 10, ""));


        // Meat restarts at the level's default, which runs the starvation logic at once if that
        // default is 0. Assigning gold to itself changes no counters but re-renders the gold
        // display.
        Meat_VALUE = DungeonLevel.Instance._defaultMeatValue;
        Gold_VALUE = Gold_VALUE;

        GameController.Instance.AddBlessingIcons();
    }
    #region

    /// <summary>
    /// The first roll fails when a float in 0..101 exceeds chance. Debuffs, meaning ids not in
    /// positiveBuffsIds, can also be resisted through DEBUFFRESIST, which shows the resist text and
    /// returns null. An existing merge effect gains one step. An existing non-singleton gets a
    /// second component with its own timer. An existing singleton that doesn't merge is returned
    /// unchanged.
    /// </summary>
    public override Modifier AddEffect(string id, float chance = 100, int amount = -1) {
        if (UnityEngine.Random.Range(0F, 101f) > chance)
            return null;
        if (!positiveBuffsIds.Contains(id) && (UnityEngine.Random.Range(0f, 101f) < ObjectData.VitalParameteres.Params["DEBUFFRESIST"].CurrentValue)) {
            Controller.Instance.ViewEvent(CONTROLLERSTATE.ShowText, new ShowTextArgs(ScriptLocalization.Get("Effects/eff_resist"), CenterPointTransform.position + (new Vector3(0, 40, 0)), TEXTCOLORTYPE.silverBlue, "EffectText", this.gameObject));
            return null;
        }
        Modifier TempMod = null;
        if (GetComponent(id) != null) {
            TempMod = gameObject.GetComponent(id) as Modifier;
            if (TempMod.merge)
                TempMod.AddMoreSteps(1);
            else if (!TempMod.isSingleton) {
                TempMod = gameObject.AddComponent(id) as Modifier;
                TempMod.enabled = true;
                TempMod.IniTimer(amount);

            }
        } else {
            TempMod = gameObject.AddComponent(id) as Modifier;
            TempMod.enabled = true;
            TempMod.IniTimer(amount);
        }
        return TempMod;
    }
    #endregion
    #region Death
    /// <summary>
    /// Runs through GetHit after every HP assignment, so it must return early while HP is positive
    /// or once the hero is dead.
    /// </summary>
    private void Death(System.EventArgs _args) {
        if (isDead)
            return;
        if (HP_VAL > 0)
            return;

        // Owning the mansion clock gives a 2% chance to revive with 25% of base HP, rounded; base
        // 40 adds 10. The HP_VAL setter calls GetHit again and re-enters Death, which returns
        // early if HP is now positive.
        if (MansionItem.MansionItemsDict["MansionClockItem"].MansionItemStatus == MANSIONITEMSTATUS.alreadyHave) {
            if (UnityEngine.Random.value <= 0.02f) {
                SoundManager.PlaySFX("sfx_holyHeal");
                HP_VAL += Mathf.Round(ReturnVital("HP")._valueBase*0.25f);
               
                return;
            }

        }
        // DemonHeart always saves the hero. It heals 15% of base HP, rounded (base 60 heals 9),
        // then drops the relic in the Relic slot and clears that slot.
        if (Instance.ReturnObjectData().EffectStatusList.Contains(MODIFIERTYPE.DemonHeart) ){
            
                SoundManager.PlaySFX("sfx_holyHeal");
            
            HP_VAL += Mathf.Round(ReturnVital("HP")._valueBase * 0.15f);
            ButtonGameItem TempBtn = ControllerItemsMenu.Instance.list_btnEquipItems.Find(btn => btn.equipType == EQUIPTYPE.Relic);
            if (TempBtn.item != null) {
                TempBtn.item.DropItem();
                TempBtn.MoveFromSlot();
            }
            return;
        }


        // A real death records the hero's position and takes a screenshot there 0.1 s later, then
        // marks the hero dead and raises Death_Event. It counts the death in both the dungeon and
        // the global statistics and broadcasts game over 0.6 s later; the death effect plays at
        // the dummy, which is then hidden.
        GameController.Instance.KilledPos = new Vector3(CenterPointTransform.position.x, CenterPointTransform.position.y, 0);
        Go.Wait(this, 0.1f, delegate (AbstractGoTween obj) {
            MakeScreenShot.Instance.MakeShot(GameController.Instance.KilledPos);
        });
        // Set before anything else can re-enter, so later HP assignments return at the first
        // check.
        isDead = true;
        Death_Event();
        DataController.CurrentData.currentDungeonData.amount_deaths++;
        DataController.CurrentData.gameStatistics.data.deaths++;
        Go.Wait(this.gameObject, 0.6f,delegate (AbstractGoTween _obj) {
            Messenger.Broadcast("event_gameOver");
        });
        Controller.Instance.ViewEvent(CONTROLLERSTATE.SpawnViewObj, new GenericSpawnArgs("efx_mobDeath", "pool_fx", HeroDummy.Instance.transform.position + new Vector3(0, 10, 0), Quaternion.identity));


        HeroDummy.Instance.gameObject.SetActive(false);
        HeroGui.use.RemoveShadow();

    }
    /// <summary>
    /// A shallow copy leaves Instance pointing at the real hero.
    /// </summary>
    protected override void OnDestroy() {
        base.OnDestroy();
        if (isShallow)
            return;
        Instance = null;
    }
    #endregion
    public override ObjectData ReturnObjectData() {
        return ObjectData;
    }

    protected override void CustomAwake() {
        base.CustomAwake();
    }
    /// <summary>
    /// spec is looked up by creature_id on every enable; it stays null when no HeroSpec matches.
    /// The hero must be enabled before INITIALIZE so that AddAllSkills can use it.
    /// </summary>
    protected override void OnEnable() {
        base.OnEnable();
        spec = HeroSpec.heroSpecs.Find(_item => _item.heroID == this.ObjectData.creature_id);
    }
}
