using UnityEngine;
using I2.Loc;

/// <summary>
/// Base of the timed effects that sit as components on a creature. Subclasses hook DoTimer to the
/// turn events they count on; each call takes one step off timeRemaining (-1 lasts for ever) and
/// the effect ends at 0. Ending runs ModifierEnd, drops the icon and removes the component.
/// </summary>
public class Modifier : MonoBehaviour
{
    public int timeRemaining = -1;
    public MODIFIERTYPE modifierType;
    public ModifierRenderer modifierRenderer;

    public string spriteID;
    public string modifierAddText;
    public string modifierEffectText;
    public string modifierFxID;
    public string descriptionText;
    public TEXTCOLORTYPE colType = TEXTCOLORTYPE.white;

    /// <summary>
    /// A singleton is never added twice; a merging effect gains steps instead of a second copy.
    /// </summary>
    public bool isSingleton;
    public bool merge;

    public ObjectCore core;

    public System.Action<Modifier> ModifierAction = delegate (Modifier m) { };
    public System.Action ModifierEnd = delegate () { };
    public System.Action ForcedAction = delegate () { };

    bool isEnded;

    public virtual void Awake()
    {
        GetSelf();
        core.ObjectCoreEffects.Add(this);
        ObjectHero hero = core as ObjectHero;
        if (hero != null)
        {
            if (hero.HeroEffects == null)
                hero.HeroEffects = new System.Collections.Generic.List<Modifier>();
            hero.HeroEffects.Add(this);
        }
    }

    public ObjectCore GetSelf()
    {
        core = GetComponent<ObjectCore>();
        return core;
    }

    /// <summary>
    /// An amount of -1 keeps the duration the effect set for itself.
    /// </summary>
    public virtual void IniTimer(int amount)
    {
        if (amount != -1)
            timeRemaining = amount;
        if (modifierRenderer)
            modifierRenderer.Render(timeRemaining);
    }

    public virtual void DoTimer()
    {
        if (timeRemaining == -1)
            return;
        timeRemaining--;
        if (modifierRenderer)
            modifierRenderer.Render(timeRemaining);
        if (timeRemaining <= 0)
            KillEffect();
    }

    public virtual void AddMoreSteps(int amount = 1)
    {
        if (amount == -1) amount = 1;
        timeRemaining += amount;
        if (modifierRenderer)
            modifierRenderer.Render(timeRemaining);
    }

    /// <summary>
    /// Runs once. The timer is taken off every turn event a subclass may have hooked it to, so a
    /// removed effect never counts again.
    /// </summary>
    public virtual void KillEffect()
    {
        if (isEnded)
            return;
        isEnded = true;

        if (GameController.Instance != null)
            GameController.Instance.TurnEvent -= DoTimer;
        GameController.BattleTurnEvent -= DoTimer;
        GameController.BattleTurnEventEnd -= DoTimer;

        core.ObjectCoreEffects.Remove(this);
        ObjectHero hero = core as ObjectHero;
        if (hero != null && hero.HeroEffects != null)
            hero.HeroEffects.Remove(this);

        if (modifierRenderer)
            modifierRenderer.Kill();
        modifierRenderer = null;

        ModifierEnd();
        Destroy(this);
        replaceIcons(core);
    }

    public void SetAction(System.Action<Modifier> action)
    {
        ModifierAction += action;
    }

    public void SetEndAction(System.Action action)
    {
        ModifierEnd += action;
    }

    /// <summary>
    /// Shows the localized text over the creature after delay seconds; no text, nothing shown.
    /// </summary>
    public void SendTextNotification(string textID, Vector3 offset = default(Vector3), float delay = 0f)
    {
        if (string.IsNullOrEmpty(textID))
            return;
        Controller.Instance.ViewEvent(CONTROLLERSTATE.ShowText, new ShowTextArgs(ScriptLocalization.Get(textID), core.CenterPointTransform.position + offset, colType, "EffectText", gameObject).AddDelay(delay));
    }

    /// <summary>
    /// Spawns the modifierFxID effect at the creature's centre plus offset, turned by the euler
    /// angles given.
    /// </summary>
    public void SendEffectNotification(Vector3 offset, Vector3 eulerAngles)
    {
        if (string.IsNullOrEmpty(modifierFxID))
            return;
        Controller.Instance.ViewEvent(CONTROLLERSTATE.SpawnViewObj, new GenericSpawnArgs(modifierFxID, "pool_fx", core.CenterPointTransform.position + offset, Quaternion.Euler(eulerAngles)));
    }

    /// <summary>
    /// Puts the effect's icon over the creature, showing spriteID and the steps left.
    /// </summary>
    public void AddRenderer()
    {
        GameObject obj = Instantiate(Resources.Load("ModifierRenderer"), core.transform.position, Quaternion.identity) as GameObject;
        obj.transform.parent = core.transform;
        modifierRenderer = obj.GetComponent<ModifierRenderer>();
        modifierRenderer.INI(spriteID, timeRemaining, IconPosition(core.ObjectCoreEffects.FindAll(m => m != null && m.modifierRenderer).Count - 1));
    }

    /// <summary>
    /// Lines up the icons of the creature's effects again, e.g. after one has ended.
    /// </summary>
    public static void replaceIcons(ObjectCore core)
    {
        if (core == null)
            return;
        int i = 0;
        foreach (Modifier mod in core.ObjectCoreEffects)
        {
            if (mod == null || !mod.modifierRenderer)
                continue;
            mod.modifierRenderer.transform.localPosition = IconPosition(i);
            i++;
        }
    }

    /// <summary>
    /// Icons sit in a row 150 above the creature, 40 apart.
    /// </summary>
    static Vector3 IconPosition(int index)
    {
        return new Vector3(-40 + index * 40, 150, -5);
    }
}
