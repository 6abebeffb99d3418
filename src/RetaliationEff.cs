
/// <summary>
/// A one-turn status that adds Retaliation to the status list and counts down on
/// BattleTurnEventEnd. AddBuff and AddMoreSteps stack AT buffs under the key retaliationEff.
/// ModifierEnd removes every buff under that key, drops the status and redraws the AT bar.
/// </summary>
public class RetaliationEff : Modifier {

    private VitalModifier mod;

    public override void Awake()
    {
        merge = false;
        base.Awake();
        core = GetComponent<ObjectCore>();
        timeRemaining = 1;
        colType = TEXTCOLORTYPE.golden; 
        spriteID = "mod_retaliation";
        modifierType = MODIFIERTYPE.Retaliation;
        GameController.BattleTurnEventEnd += DoTimer;

        ModifierEnd = delegate() {
            core.ReturnObjectData().EffectStatusList.Remove(MODIFIERTYPE.Retaliation);
            // RemoveAllBuff clears every stacked buff with this key in one call, covering the
            // several AddBuff calls.
            core.ReturnObjectData().VitalParameteres.Params["AT"].RemoveAllBuff("retaliationEff");
            core.RenderUiEvent(new UiBarEventArgs(UiBarEventArgs.UTYPE.at));
            GameController.BattleTurnEventEnd -= DoTimer;
        };

        core.ReturnObjectData().EffectStatusList.Add(MODIFIERTYPE.Retaliation);
    }

    public void AddBuff(float val)
    {
        // A zero value adds no buff and skips the UI refresh.
        if (val == 0) return;
        core.ReturnObjectData().VitalParameteres.Params["AT"].AddBuff(new VitalBuff("retaliationEff", val));
        core.RenderUiEvent(new UiBarEventArgs(UiBarEventArgs.UTYPE.at));
    }

    void DelayedINI()
    {

    }

    public void GetSkillValue(float val)
    {

    }
    void OnDestroy()
    {
        GameController.BattleTurnEventEnd -= DoTimer;
    }


    public override void AddMoreSteps(int amount = 1)
    {
        timeRemaining += amount;
        if (modifierRenderer)
        {
            modifierRenderer.Render(timeRemaining);
        }
        // Each extension also adds a flat 1 AT under the same key, so the end removes it along
        // with the others.
        core.ReturnObjectData().VitalParameteres.Params["AT"].AddBuff(new VitalBuff("retaliationEff", 1f));
        core.RenderUiEvent(new UiBarEventArgs(UiBarEventArgs.UTYPE.at));
    }
}
