/// <summary>
/// Bleeding: the creature loses 1 HP on each turn until its steps run out (2 unless the caller
/// gives more). Bloodless creatures do not bleed, and the bleeding stops when the creature dies.
/// </summary>
public class Bleed : DamageOverTime
{
    protected override void SetUp()
    {
        spriteID = "mod_bleed";
        colType = TEXTCOLORTYPE.red;
        timeRemaining = 2;
    }

    protected override bool Spares()
    {
        return core.ReturnObjectData().EffectStatusList.Contains(MODIFIERTYPE.Bloodless);
    }
}
