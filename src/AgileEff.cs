/// <summary>
/// The agility potion's effect: the hero's next attack is a sure critical hit. It lasts until that
/// attack, or until the floor ends.
/// </summary>
public class AgileEff : Modifier
{
    public override void Awake()
    {
        base.Awake();
        spriteID = "mod_agile";
        colType = TEXTCOLORTYPE.golden;
        modifierType = MODIFIERTYPE.GuaranteeCrtitical;
        merge = false;
        isSingleton = true;

        AddRenderer();
        core.ReturnObjectData().EffectStatusList.Add(MODIFIERTYPE.GuaranteeCrtitical);
        core.AttackAction += EndOnAttack;
        GameController.Instance.EndFloorEvents += KillEffect;
        SetEndAction(delegate ()
        {
            core.ReturnObjectData().EffectStatusList.Remove(MODIFIERTYPE.GuaranteeCrtitical);
            core.AttackAction -= EndOnAttack;
            GameController.Instance.EndFloorEvents -= KillEffect;
        });
    }

    void EndOnAttack(ObjectCore target)
    {
        KillEffect();
    }
}
