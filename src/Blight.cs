/// <summary>
/// Poisoning: the creature loses 1 HP on each turn until its steps run out (4 unless the caller
/// gives more); it stops when the creature dies. Venom hits, miasma and poison bombs bring it.
/// </summary>
public class Blight : DamageOverTime
{
    protected override void SetUp()
    {
        spriteID = "mod_blight";
        colType = TEXTCOLORTYPE.purple;
        timeRemaining = 4;
        modifierType = MODIFIERTYPE.Blight;
    }
}
