using UnityEngine;

/// <summary>
/// Fork artifact: while worn, each portion of food the hero eats also heals him by 1 (its @val0).
/// </summary>
public class Fork : WornArtifact
{
    public Fork() : base(1) { }

    protected override void Wear()
    {
        hero_holder.Eat_Event += EatWithFork;
    }

    protected override void TakeOff()
    {
        if (hero_holder != null)
            hero_holder.Eat_Event -= EatWithFork;
    }

    void EatWithFork()
    {
        hero_holder.HP_VAL += 1;
    }
}
