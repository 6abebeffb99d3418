/// <summary>
/// An artifact that puts its status in the current hero's EffectStatusList while worn, for the code that reads
/// that status; it has no @val0.
/// </summary>
public abstract class StatusArtifact : WornArtifact
{
    readonly MODIFIERTYPE status;

    protected StatusArtifact(MODIFIERTYPE status) : base(null)
    {
        this.status = status;
    }

    protected override void Wear()
    {
        ObjectHero.Instance.ReturnObjectData().EffectStatusList.Add(status);
    }

    protected override void TakeOff()
    {
        if (ObjectHero.Instance.ReturnObjectData().EffectStatusList.Contains(status))
        {
            ObjectHero.Instance.ReturnObjectData().EffectStatusList.Remove(status);
        }
    }
}
