using UnityEngine;

/// <summary>
/// Poisoning: the creature loses 1 HP on each turn until its steps run out (4 unless the caller
/// gives more); it stops when the creature dies. Venom hits, miasma and poison bombs bring it.
/// </summary>
public class Blight : Modifier
{
    public override void Awake()
    {
        base.Awake();
        spriteID = "mod_blight";
        colType = TEXTCOLORTYPE.purple;
        timeRemaining = 4;
        modifierType = MODIFIERTYPE.Blight;
        merge = true;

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
