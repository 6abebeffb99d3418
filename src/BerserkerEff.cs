/// <summary>
/// The berserker potion's rage: +4 AT (the potion's @val0) until the floor ends.
/// </summary>
public class BerserkerEff : Modifier
{
    public override void Awake()
    {
        base.Awake();
        spriteID = "mod_berserker";
        colType = TEXTCOLORTYPE.golden;
        merge = false;
        isSingleton = true;

        AddRenderer();
        core.ATBuffHandler(4, "BerserkerEff", ObjectCore.BUFFHANDLER.add);
        GameController.Instance.EndFloorEvents += KillEffect;
        SetEndAction(delegate ()
        {
            core.ATBuffHandler(4, "BerserkerEff", ObjectCore.BUFFHANDLER.kill);
            GameController.Instance.EndFloorEvents -= KillEffect;
        });
    }
}
