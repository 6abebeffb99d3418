
/// <summary>
/// A five-turn golden status that adds Pamphlet to the owner's status list and counts down on
/// TurnEvent. Its ModifierEnd, assigned with = so it replaces any earlier delegate, removes the
/// status. It then calls ATBuffHandler with killAll under the PamphletEff key on every active
/// monster.
/// </summary>
public class PamphletEff : Modifier {

    private VitalModifier mod;

    public override void Awake()
    {
        merge = false;
        base.Awake();
        core = GetComponent<ObjectCore>();
        timeRemaining = 5;
        colType = TEXTCOLORTYPE.golden; 
        spriteID = "mod_pamphlet";
        AddRenderer();
        modifierType = MODIFIERTYPE.Pamphlet;
        GameController.Instance.TurnEvent += DoTimer;

        ModifierEnd = delegate() {
            core.ReturnObjectData().EffectStatusList.Remove(MODIFIERTYPE.Pamphlet);
            GameController.BattleTurnEvent -= DoTimer;
            for (int i = 0; i < ObjectMonster.ActiveMonster_list.Count; i++)
            {
                var monsterCore = ObjectMonster.ActiveMonster_list[i];
                monsterCore.ATBuffHandler(-1, "PamphletEff", ObjectCore.BUFFHANDLER.killAll);
            }
        };

        core.ReturnObjectData().EffectStatusList.Add(MODIFIERTYPE.Pamphlet);
    }

    void DelayedINI()
    {

    }

    public void GetSkillValue(float val)
    {

    }
    void OnDestroy()
    {
    }


    /// <summary>
    /// Extends the remaining turns (2 by default) and redraws the counter only when a renderer
    /// exists.
    /// </summary>
    public override void AddMoreSteps(int amount = 2)
    {
        timeRemaining += amount;
        if (modifierRenderer)
        {
            modifierRenderer.Render(timeRemaining);
        }
    }
}
