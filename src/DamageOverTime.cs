using UnityEngine;

/// <summary>
/// Base of the effects that take 1 HP from the creature on each turn until their steps run out and
/// stop when the creature dies. They merge: a second one adds steps. A subclass sets its icon,
/// colour and steps in SetUp, and may spare a creature from it.
/// </summary>
public abstract class DamageOverTime : Modifier
{
    public override void Awake()
    {
        base.Awake();
        SetUp();
        merge = true;

        if (Spares())
        {
            KillEffect();
            return;
        }

        AddRenderer();
        core.GetDestroyed += EndWithCreature;
        GameController.Instance.TurnEvent += DoTimer;
    }

    /// <summary>
    /// Sets spriteID, colType and timeRemaining (the steps unless the caller gives more).
    /// </summary>
    protected abstract void SetUp();

    /// <summary>
    /// A creature spared ends the effect at once, with no icon; none is by default.
    /// </summary>
    protected virtual bool Spares()
    {
        return false;
    }

    public override void DoTimer()
    {
        ObjectHero hero = core as ObjectHero;
        if (hero != null)
            hero.HP_VAL -= 1;
        ObjectMonster monster = core as ObjectMonster;
        if (monster != null)
            monster.HP_VALUE -= 1;
        base.DoTimer();
    }

    void EndWithCreature(ObjectCore c)
    {
        KillEffect();
    }

    void OnDestroy()
    {
        if (GameController.Instance == null) return;
        GameController.Instance.TurnEvent -= DoTimer;
    }
}
