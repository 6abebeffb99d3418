/// <summary>
/// An artifact that buffs one of the hero's vitals by its bonus (its @val0) while worn; the buff carries the
/// artifact's id.
/// </summary>
public abstract class VitalBuffArtifact : WornArtifact
{
    VitalBuff buff;
    readonly string vital;
    readonly float bonus;

    protected VitalBuffArtifact(string vital, float bonus) : base(bonus)
    {
        this.vital = vital;
        this.bonus = bonus;
    }

    protected override void Wear()
    {
        buff = new VitalBuff(id, bonus);
        hero_holder.ReturnVital(vital).AddBuff(buff);
    }

    protected override void TakeOff()
    {
        // Only a buff given at equip time is taken back.
        if (buff != null)
        {
            hero_holder.ReturnVital(vital).RemoveBuff(buff);
        }
    }
}
