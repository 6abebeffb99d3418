/*
 * Raises the hero's AT by a third of its base for two battle turns. The buff goes on in Awake, and
 * 0.6 s later DelayedINI attaches the battle-turn hook and an end action that removes it. Each
 * DoTimer runs the modifier action, decrements and redraws the counter. At zero it kills the
 * renderer and the effect.
 */
using UnityEngine;

public class RetributionEff : Modifier {

    VitalBuff mod;

    public override void Awake()
    {
        base.Awake();
        spriteID = "mod_plusAttack";
        timeRemaining = 2;
        colType = TEXTCOLORTYPE.golden; 
        modifierType = MODIFIERTYPE.Retribution;
        merge = true;

        AddRenderer();
        // Base AT 10 gives Ceil(3.3) = 4. The buff object is kept so RemoveRetrBuff removes this
        // exact instance.
        mod = new VitalBuff("retributionMod", Mathf.Ceil(ObjectHero.Instance.ReturnVital("AT")._valueBase * 0.33f));
        var VM = ObjectHero.Instance.ReturnVital("AT");
        VM.AddBuff(mod);
        ObjectHero.Instance.RenderUiEvent(new UiBarEventArgs(UiBarEventArgs.UTYPE.at));

        Go.Wait(this, 0.6f, delegate
        {
            DelayedINI();
        });
    }
    void OnDisable()
    {
        GameController.BattleTurnEventEnd -= DoTimer;
    }

    void DelayedINI()
    {
        // The countdown starts only after the delay, so battle turns that end within the first 0.6
        // s do not count.
        GameController.BattleTurnEventEnd += DoTimer;

        SetEndAction(delegate () {
        
            RemoveRetrBuff();
        
        });
    }

    public override void DoTimer()
    {
        ModifierAction(this);
        if (timeRemaining != -1)
        {
            timeRemaining--;
        }  

        if (modifierRenderer != null)
            modifierRenderer.Render(timeRemaining);

        if (timeRemaining <= 0)
        {
            modifierRenderer.Kill();
            KillEffect();
        }
    }
    public override void AddMoreSteps(int amount = 3)
    {
        // -1 stands for the default of 3 extra turns.
        if (amount == -1) amount = 3;
        timeRemaining += amount;
        if (modifierRenderer)
        {
            modifierRenderer.Render(timeRemaining);
        }
    }

    void RemoveRetrBuff()
    {
        var VM = ObjectHero.Instance.ReturnVital("AT");
        VM.RemoveBuff(mod);
        ObjectHero.Instance.RenderUiEvent(new UiBarEventArgs(UiBarEventArgs.UTYPE.at));

    }
}
