/*
 * Applies a -20 accuracy buff to the owning object on Awake and removes that same buff in the end
 * action, with turn events driving a countdown from 10 that AddMoreSteps can extend.
 */
using System;
using DG.Tweening;
using UnityEngine;


public class AccuracyDebuff : Modifier
{
    /// <summary>
    /// Holds the exact buff instance that was added, so removal takes out this one and not another
    /// accuracy buff.
    /// </summary>
    VitalBuff b;



    private static Action<AbstractGoTween> dbg;
	public AccuracyDebuff (){}

    public override void Awake()
    {
        base.Awake();

        spriteID = "mod_accuracyDebuff";
        modifierAddText = "Effects/eff_drunk";
        timeRemaining = 10;
        colType = TEXTCOLORTYPE.purple;
        modifierType = MODIFIERTYPE.Blight;

        GameController.Instance.TurnEvent += DoTimer;
        SetEndAction(() => {
            
            AccuracyRemoveDebuf();
           
        });
        AccuracyDebuf();


        merge = true;
        AddRenderer();


    }

    void AccuracyDebuf ()
    {

        Go.Wait(this, 1, (objF5) =>
        {
            HeroDummy.Instance.PlayTextQuote("Dialogs/AlcoholQuote", "Attacking_event");
        });

        b = new VitalBuff(-20f);
        GetSelf().ReturnObjectData().VitalParameteres.Params["ACCURACY"].AddBuff(b);
        
    }

    void AccuracyRemoveDebuf ()
    {
        GetSelf().ReturnObjectData().VitalParameteres.Params["ACCURACY"].RemoveBuff(b);
    }

    /// <summary>
    /// Adds turns to the countdown. For example, 3 turns left plus the default 5 gives 8, and the
    /// renderer, if present, redraws the new value.
    /// </summary>
    public override void AddMoreSteps(int amount = 5)
    {
        timeRemaining += amount;
        if (modifierRenderer)
            modifierRenderer.Render(timeRemaining);
    }


}
