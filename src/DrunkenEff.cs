/// <summary>
/// Drunk from a potion or a beer until the floor ends; drinking again meanwhile costs accuracy
/// (the drinks look for this effect and add AccuracyDebuff).
/// </summary>
public class DrunkenEff : Modifier
{
    public override void Awake()
    {
        base.Awake();
        spriteID = "mod_drunk";
        modifierAddText = "Effects/eff_drunk";
        colType = TEXTCOLORTYPE.purple;
        merge = false;
        isSingleton = true;

        AddRenderer();
        SendTextNotification(modifierAddText);
        GameController.Instance.EndFloorEvents += KillEffect;
        SetEndAction(delegate ()
        {
            GameController.Instance.EndFloorEvents -= KillEffect;
        });
    }
}
