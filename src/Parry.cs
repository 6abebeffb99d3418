
/// <summary>
/// Passive parry with no countdown: on a successful roll against chance it halves the incoming
/// value and shows the parry text.
/// </summary>
public class Parry : Modifier {

    public float chance;

    public override void Awake()
    {
        base.Awake();
        modifierAddText = "Effects/eff_parry";
        timeRemaining = -1;
        colType = TEXTCOLORTYPE.silverBlue;
        modifierType = MODIFIERTYPE.Parry;
        merge = false;
    }

    public float ReturnCalculatedValue(float val)
    {
        // The roll is a float from 0 to 101, so chance works as a percentage: chance 25 succeeds
        // on rolls up to 25.
        if (chance >= UnityEngine.Random.Range(0f, 101f))
        {
            SendTextNotification(modifierAddText, new UnityEngine.Vector3(20f, 100f, 0f), 1f);
            // Halved and rounded: val 7 gives 3.5, which rounds to 4.
            float cal = UnityEngine.Mathf.Round(val * 0.5f);
            return cal;
        }
        else
        {
            return val;
        }
    }

    public override void IniTimer(int amount)
    {
        // -1 leaves the permanent timer as it is.
        if (amount == -1) return;
        timeRemaining = amount;
        if (modifierRenderer)
        {
            modifierRenderer.Render(timeRemaining);
        }
    }
}
