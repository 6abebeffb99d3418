/*
 * Reflects damage after its creature takes a weapon hit, or an attack with null data, while
 * special abilities are allowed. The hero then receives a physical weapon attack of half its own
 * AT, rounded up: AT 7 gives 4.
 */
using UnityEngine;

public class SpikeTrait : Skill
{
    void Awake()
    {
        GetParentCreature();
        ParentCreature.RecieveDamageActionEnd += AddSpikedDamage;
    }

    void AddSpikedDamage(AttackData args)
    {
        if (args != null && !args.modifierType.Contains(MODIFIERTYPE.Weapon)) return;
        if (!ParentCreature.AllowSpecialAbilities()) return;
        ObjectHero.Instance.RecieveDamageAction(new AttackData(Mathf.CeilToInt(ObjectHero.Instance.AT_VAL * 0.5f),
            ELEMENT.phys, 0f, new System.Collections.Generic.List<MODIFIERTYPE>() { MODIFIERTYPE.Weapon }));
    }
}
