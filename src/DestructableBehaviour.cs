using UnityEngine;

/// <summary>
/// Marks a core that can be hit and destroyed, and adds the attacker's bonuses to a hit: the bonus
/// for the hit's element and the bonus against the target's race.
/// </summary>
public class DestructableBehaviour : CoreBehaviour
{
    public Transform CenterPointTransform;

    protected override void CustomAwake()
    {
        base.CustomAwake();
        if (CenterPointTransform == null)
            CenterPointTransform = CoreParent.CenterPointTransform;
    }

    /// <summary>
    /// Flat bonuses the attacker carries are added to the raw damage, e.g. 3 damage with FIREBONUS 1
    /// against an undead target with UndeadDamageBonus 2 gives 6. An attacker without them adds 0.
    /// </summary>
    public float ReturnExtralDamage(float rawDamage, ELEMENT element, ObjectData target, ObjectData attacker)
    {
        if (attacker == null)
            return rawDamage;

        string elementBonus = "PHYSBONUS";
        switch (element)
        {
            case ELEMENT.fire: elementBonus = "FIREBONUS"; break;
            case ELEMENT.ice: elementBonus = "ICEBONUS"; break;
            case ELEMENT.shock: elementBonus = "SHOCKBONUS"; break;
            case ELEMENT.venom: elementBonus = "VENOMBONUS"; break;
        }
        rawDamage += ReturnBonus(attacker, elementBonus);

        ObjectDataCreature creature = target as ObjectDataCreature;
        if (creature != null)
        {
            switch (creature.race)
            {
                case RACE.UndeadRace: rawDamage += ReturnBonus(attacker, "UndeadDamageBonus"); break;
                case RACE.GreenskinRace: rawDamage += ReturnBonus(attacker, "GreenskinDamageBonus"); break;
                case RACE.SandRace: rawDamage += ReturnBonus(attacker, "SandskinDamageBonus"); break;
            }
        }
        return rawDamage;
    }

    float ReturnBonus(ObjectData data, string id)
    {
        if (data.VitalParameteres.Params.ContainsKey(id))
            return data.VitalParameteres.Params[id].CurrentValue;
        return 0;
    }
}
