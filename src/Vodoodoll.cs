using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Voodoo doll artifact: while worn, a monster that hurts the hero takes 1 damage back (its @val0).
/// </summary>
public class Vodoodoll : WornArtifact
{
    public Vodoodoll() : base(1) { }

    protected override void Wear()
    {
        hero_holder.RecieveDamageActionEnd += PinTheAttacker;
    }

    protected override void TakeOff()
    {
        if (hero_holder != null)
            hero_holder.RecieveDamageActionEnd -= PinTheAttacker;
    }

    void PinTheAttacker(AttackData args)
    {
        ObjectMonster attacker = args.Attacker as ObjectMonster;
        if (attacker != null && !attacker.ObjectData.isKilled)
        {
            attacker.RecieveDamageWithoutMissAction.Invoke(new AttackData(1, ELEMENT.none, 0, new List<MODIFIERTYPE>(), null));
        }
    }
}
