/// <summary>
/// A permanent, mergeable golden shield with the mod_shield1 icon. It registers two actions: one
/// shows the add text, the other calls KillEffect.
/// </summary>
public class PhysProtection : Modifier {

    public override void Awake()
    {
        base.Awake();
        spriteID = "mod_shield1";
        AddRenderer();
        timeRemaining = -1;
        modifierEffectText = "Effects/eff_resist";
        descriptionText = "PhysProtection";
        colType = TEXTCOLORTYPE.golden;
        modifierType = MODIFIERTYPE.PhysProtection;
        SetAction(delegate (Modifier _obj) {
            SendTextNotification(modifierAddText, new UnityEngine.Vector3(), 0.01f);
        });
        SetAction(delegate (Modifier _obj) {
            KillEffect();
        });
        merge = true;
    }
}
