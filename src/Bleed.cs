using UnityEngine;

/// <summary>
/// Bleeding: the creature loses 1 HP on each turn until its steps run out (2 unless the caller
/// gives more). Bloodless creatures do not bleed, and the bleeding stops when the creature dies.
/// </summary>
public class Bleed : Modifier
{
    public override void Awake()
    {
        base.Awake();
        spriteID = "mod_bleed";
        colType = TEXTCOLORTYPE.red;
        timeRemaining = 2;
        merge = true;

        if (core.ReturnObjectData().EffectStatusList.Contains(MODIFIERTYPE.Bloodless))
        {
            KillEffect();
            return;
        }

        AddRenderer();
        core.GetDestroyed += EndWithCreature;
        GameController.Instance.TurnEvent += DoTimer;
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
