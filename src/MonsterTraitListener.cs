/*
 * Static handlers that apply one named monster trait to the object they are given. Most take a
 * GameObject and attach a trait component through AddComponent. A few instead change the data held
 * by the object's ObjectCore (an effect status or a dodge buff), act on shared state (hero morale,
 * block spikes), or take a Monster and add an effect to it. The handlers keep no state of their
 * own. AddComponent is called unconditionally, so repeating most of these calls stacks a second
 * component unless that component type forbids it.
 */
using UnityEngine;

public static class MonsterTraitListener {

    public static void AddFireWeakness(Monster m) {
       
    }

    public static void AddCannibalism(GameObject m) {
        m.AddComponent<Cannibalism>();
    }

    public static void AddTank(GameObject m) {
        m.AddComponent<Tank>();
    }

    public static void AddArcher(GameObject _object) {
        // Archer is the one component checked before adding; if the object already has one, the
        // call does nothing.
        if (_object.GetComponent<Archer>() == null)
        _object.AddComponent<Archer>();
    }

    public static void AddBarricade(GameObject _object) {
        _object.AddComponent<Barricade>();
    }

    public static void AddTerrifing(GameObject m) {
        m.AddComponent<Terrifying>();
    }

    /// <summary>
    /// Handler for a trait with no effect; the object is left unchanged.
    /// </summary>
    public static void AddNone(GameObject o) { }

    public static void AddGreedy(GameObject o) {
        o.AddComponent<Greedy>();
    }

    public static void AddUndead(GameObject o) {
    }

    public static void AddNecromancer(GameObject o) {
        o.AddComponent<Necromancer>();
    }

    public static void AddAntimage(GameObject o) {
        o.AddComponent<AntiMageTrait>();
    }

    public static void AddBLOODLESS(GameObject _object) {
        // Bloodless is recorded as a status in the object's data rather than as a component. The
        // object must carry an ObjectCore; otherwise GetComponent yields null and the call throws.
        _object.GetComponent<ObjectCore>().ReturnObjectData().EffectStatusList.Add(MODIFIERTYPE.Bloodless);
    }

    public static void AddDodger(GameObject _object) {
        // Adds a VitalBuff of 15 to the "Dodge" entry of the object's vital parameters, so that
        // entry must already exist.
        _object.GetComponent<ObjectCore>().ReturnObjectData().VitalParameteres.Params["Dodge"].AddBuff(new VitalBuff(15));
    }

    public static void AddImmune(GameObject _object) {
        _object.AddComponent<Immune>();
    }

    public static void AddHealer(GameObject _object) {
        _object.AddComponent<HealerTrait>();
    }

    public static void AddManaEater(GameObject _object) {
        _object.AddComponent<ManaEaterTrait>();
    }

    public static void AddClumsy(GameObject _object) {
        _object.AddComponent<ClumsyTrait>();
    }

    public static void AddShaman(GameObject _object) {
        _object.AddComponent<ShamanTrait>();
    }

    public static void AddPiercing(GameObject _object) {
        _object.AddComponent<PiercingTrait>();
    }

    public static void AddDeathMark(GameObject _object) {
        _object.AddComponent<DeathMarkTrait>();
    }

    public static void AddSniper(GameObject _object) {
        _object.AddComponent<SniperTrait>();
    }

    public static void AddStealth(GameObject _object) {
        _object.AddComponent<StealthTrait>();
    }

    public static void AddVitalPower(GameObject _object) {
        _object.AddComponent<VitalPowerTrait>();
    }

    public static void AddContrattacker(GameObject _object) {
        _object.AddComponent<ContrattackerTrait>();
    }

    public static void AddTaunt(GameObject _object) {
        // Taunt attaches nothing. It plays the object's attack animation through
        // AttackCreatureBehaviour and lowers the hero's morale by one through the ObjectHero
        // singleton.
        _object.GetComponent<AttackCreatureBehaviour>().PlayAttackAnimation();
        ObjectHero.Instance.ChangeMorale(-1);
    }

    public static void AddExplosive(GameObject _object) {
        var tempObj = _object.GetComponent<ObjectCore>();
        // Explosive does both things: it marks the status in the data and then attaches
        // ExplosiveTrait to the same object.
        tempObj.ReturnObjectData().EffectStatusList.Add(MODIFIERTYPE.Explosive);
        tempObj.gameObject.AddComponent<ExplosiveTrait>();
    }

    public static void AddMiasma(GameObject _object) {
        _object.AddComponent<MiasmaTrait>();
    }

    public static void AddBloodhunger(GameObject _object) {
        _object.AddComponent<BloodHungerTrait>();
    }

    public static void AddWindfury(GameObject _object) {
        _object.AddComponent<WindfuryTrait>();
    }

    public static void AddAgression(GameObject _object) {
        _object.AddComponent<AgressionTrait>();
    }

    public static void AddRage(GameObject _object) {
        _object.AddComponent<RageTrait>();
    }

    public static void AddSpurt(GameObject _object) {
        _object.AddComponent<SpurtTrait>();
    }

    public static void AddSpiked(GameObject _object) {
        _object.AddComponent<SpikeTrait>();
    }

    public static void AddSpellEater(GameObject _object) {
        _object.AddComponent<SpellEaterTrait>();
    }

    public static void AddScout(GameObject _object) {
        _object.AddComponent<ScoutTrait>();
    }

    public static void AddMotherEarth(GameObject _object) {
        _object.AddComponent<MotherEarthTrait>();
    }

    public static void AddThief(GameObject _object) {
        _object.AddComponent<ThiefTrait>();
    }

    public static void AddTrapper(GameObject _object) {
        // The object argument is not used; spikes are added through the static Block with a count
        // of 3.
        Block.AddSpikes(3);
    }

    public static void AddFireResist(Monster m) {
        // Fire resistance is an effect added to the Monster by name, with the arguments 100 and
        // -1, rather than a component.
        m.AddEffect("FireProtection", 100, -1);
    }

    public static void AddBite(GameObject m) {
        // Bite is attached by its name string rather than a generic type parameter, so the type is
        // only resolved at runtime.
        m.AddComponent("Bite");
    }

    public static void AddPhysResist(Monster m) {
        m.AddEffect("PhysProtection", 100, -1);
    }
}
