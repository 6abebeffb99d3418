/// <summary>
/// Burning: the creature loses 1 HP on each turn until its steps run out (3 unless the caller
/// gives more); it stops when the creature dies. Fire hits set the hero alight.
/// </summary>
public class Burn : DamageOverTime
{
    protected override void SetUp()
    {
        spriteID = "mod_burn";
        colType = TEXTCOLORTYPE.orange;
        timeRemaining = 3;
    }
}
