/*
 * Gives a monster +30 Dodge under the key SmokedEff until the first hit or miss against it. It is
 * registered as the Stun type with one turn and the stun icon. GetHit removes the buff by key and
 * detaches itself from both events, so only the first hit or miss counts.
 */
using System;
public class SmokedEff : Modifier {

    private VitalBuff VitalBuff;


    public override void Awake()
    {
        base.Awake();
        spriteID = "mod_stun";
        colType = TEXTCOLORTYPE.silver;
        modifierType = MODIFIERTYPE.Stun;
        timeRemaining = 1;
        merge = true;

        var hero = GetSelf();

        hero.GetHit += GetHit;
        hero.GetMissed += GetHit;

        // The owner must carry an ObjectMonster component, which holds the Dodge parameter.
        var hero1 = hero.GetComponent<ObjectMonster>();

        hero1.ReturnObjectData().VitalParameteres.Params["Dodge"].AddBuff( new VitalBuff("SmokedEff", 30f));
    }

    void GetHit(EventArgs args)
    {
        var hero = GetSelf();

        var hero1 = hero.GetComponent<ObjectMonster>();

        // Removal goes by key rather than by instance, so any other buff named SmokedEff goes too.
        hero1.ReturnObjectData().VitalParameteres.Params["Dodge"].RemoveBuff("SmokedEff");

        hero.GetHit -= GetHit;
        hero.GetMissed -= GetHit;
    }

    void OnDestroy()
    {
    }

    public override void KillEffect()
    {
    }

    public override void AddMoreSteps(int amount = 1)
    {
        // -1 stands for the default of 1 extra turn.
        if (amount == -1) amount = 1;
        SendEffectNotification(new UnityEngine.Vector3(0, 20, -10), new UnityEngine.Vector3(60, 0, 0));
        timeRemaining += amount;
        if (modifierRenderer)
        {
            modifierRenderer.Render(timeRemaining);
        }
    }
    public override void IniTimer(int amount)
    {
        if (amount == -1) return;
        timeRemaining = amount;
        if (modifierRenderer)
        {
            modifierRenderer.Render(timeRemaining);
        }
    }
}
