using UnityEngine;

/// <summary>
/// Blood cup artifact: while worn, every monster slain heals the hero by 1 (its @val0).
/// </summary>
public class BloodCup : WornArtifact
{
    public BloodCup() : base(1) { }

    protected override void Wear()
    {
        ObjectCore.GetDestroyedGlobal += DrinkBlood;
    }

    protected override void TakeOff()
    {
        ObjectCore.GetDestroyedGlobal -= DrinkBlood;
    }

    void DrinkBlood(ObjectCore dead)
    {
        if (dead is ObjectMonster && hero_holder != null)
        {
            hero_holder.HP_VAL += 1;
        }
    }
}
