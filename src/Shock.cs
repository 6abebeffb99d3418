/*
 * Shocks its owner for three turns. It applies a -50 ACCURACY buff named Shock and the Shock
 * status, sends two effect notifications, adds a counter and counts down on TurnEvent. The end
 * action removes the buff by name and the status. OnDestroy detaches the turn handler.
 */
using UnityEngine;

public class Shock : Modifier
{
    VitalBuff VitalMod;

    public override void Awake()
    {
        base.Awake();
        spriteID = "icon_electro";
        modifierAddText = "Effects/eff_shock";
        colType = TEXTCOLORTYPE.silver;
        modifierType = MODIFIERTYPE.Shock;
        merge = true;
        SendTextNotification(modifierAddText, new UnityEngine.Vector3(0f, 0f, 0f), 1f);
        modifierFxID = "Shock";
        // modifierFxID is set before each SendEffectNotification, so the two notifications play
        // Shock and then efx_shock.
        SendEffectNotification(new UnityEngine.Vector3(0f, -40f, 0f), new UnityEngine.Vector3(0f, 0f, 0f));
        AddShock();
        SetEndAction(delegate ()
        {
            KillShock();
        });
        merge = true;

        AddRenderer();
        GameController.Instance.TurnEvent += DoTimer;
        modifierFxID = "efx_shock";
        SendEffectNotification(new UnityEngine.Vector3(0f, -40f, 0f), new UnityEngine.Vector3(0f, 0f, 0f));
        timeRemaining = 3;
    }

    void DestroyMod()
    {
        KillEffect();
    }

    void AddShock()
    {
        // The guard stops a second call from stacking another -50 on ACCURACY.
        if (VitalMod != null) return;
        ObjectCore oH = GetSelf();
        VitalMod = new VitalBuff("Shock", -50);
        oH.ReturnObjectData().VitalParameteres.Params["ACCURACY"].AddBuff(VitalMod);
        oH.ReturnObjectData().EffectStatusList.Add(MODIFIERTYPE.Shock);
    }

    void KillShock()
    {
        ObjectCore oH = GetSelf();
        // If the owner is already gone when the end action runs, nothing is removed.
        if (oH == null) return;
        oH.ReturnObjectData().VitalParameteres.Params["ACCURACY"].RemoveBuff("Shock");
        oH.ReturnObjectData().EffectStatusList.Remove(MODIFIERTYPE.Shock);
        // Clearing the field lets a later AddShock apply the buff again.
        VitalMod = null;
    }

    void OnDestroy()
    {
        if (GameController.Instance == null) return;
        GameController.Instance.TurnEvent -= DoTimer;
    }

    /// <summary>
    /// Adds turns with no cap; IniTimer below instead sets the count outright and ignores -1.
    /// </summary>
    public override void AddMoreSteps(int amount = 1)
    {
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
