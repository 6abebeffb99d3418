/*
 * Silences a hero or a monster. A hero counts down three turns on TurnEvent, gets a counter and
 * has its spell book locked until the end action unlocks it. A monster is silenced until it is
 * destroyed or the floor ends. After one second it gets a pooled SilenceOnMob effect near its
 * centre. Both kinds get the Silence status, a text and fx notification, and a dialog bubble
 * followed 0.4 s later by CheckSilenceEffect. KillEffect removes the modifier from the owner's
 * effect list, then schedules ModifierEnd, an icon refresh and destruction.
 */
using System.Linq;
using UnityEngine;

public class Silence : Modifier {
    GameObject obj_eff;
    SpriteRendererContainer container;
    public override void Awake()
    {
        base.Awake();
        ObjectCore core = GetSelf();
        spriteID = "mod_silence";
        timeRemaining = 3;
        colType = TEXTCOLORTYPE.silver;
        modifierType = MODIFIERTYPE.Silence;
        // These are exact type checks: a subclass of ObjectHero or ObjectMonster gets neither
        // branch.
        if (core.GetType() == typeof(ObjectHero))
        {
            GameController.Instance.TurnEvent += DoTimer;

            AddRenderer();
            SetEndAction(delegate () {
                KillSilenceHero();
            });
        }
        if (core.GetType() == typeof(ObjectMonster))
        {
            core.GetDestroyed += delegate (ObjectCore cc) {
                KillEffect();
            };
            // The monster end action detaches this floor handler again, so a later floor end does
            // not run KillSilenceMonster a second time.
            GameController.Instance.EndFloorEvents += KillEffectByFloor;

            SetEndAction(delegate () {
                GameController.Instance.EndFloorEvents -= KillEffectByFloor;
                KillSilenceMonster();
            });
        }
        ForcedAction = ShowSilenceText;
        merge = true;

        SendTextNotification(modifierAddText, new Vector3(0f, 0f, 0f), 1f);
        modifierFxID = "Silence2";
        SendEffectNotification(new Vector3(0, -40, 0), new Vector3(0, 0, 0));
        // Anything that is not exactly ObjectMonster has the book locked, matching the hero branch
        // above.
        if (core.GetType() != typeof(ObjectMonster))
            HeroGui.use.LockBook();
        core.ReturnObjectData().EffectStatusList.Add(MODIFIERTYPE.Silence);

        Go.Wait(this, 1f, delegate
        {
            if (core.GetType() == typeof(ObjectMonster))
            {
                // Placed at the centre plus (10, 0, -10) with unit scale; KillSilenceMonster later
                // tweens this scale to 0.
                obj_eff = (PathologicalGames.PoolManager.Pools["pool_fx"].Spawn("SilenceOnMob", core.CenterPointTransform.position + new Vector3(10, 0, -10))).gameObject;
                obj_eff.transform.localScale = new Vector3(1f, 1f, 1f);
                container = new SpriteRendererContainer(3, 1, 1, obj_eff.GetComponentsInChildren<Renderer>().ToList());
                GetComponent<LayerBehaviour>().SpriteContainers.Add(container);

            }
            core.MakeDialogBuble(I2.Loc.ScriptLocalization.Get("Effects/eff_silence"));
            // CheckSilenceEffect fires 0.4 s after the bubble, 1.4 s after Awake.
            Go.Wait(this, 0.4f, delegate (AbstractGoTween _obj) {
                core.CheckSilenceEffect();
            });

        });

    }

    void KillSilence(ObjectCore c)
    {
        KillEffect();
    }

    void KillSilenceHero()
    {
        GetSelf().ReturnObjectData().EffectStatusList.Remove(MODIFIERTYPE.Silence);

        GetComponent<LayerBehaviour>().RemoveFromList(container);
        HeroGui.use.UnlockBook();
    }

    void KillSilenceMonster()
    {
        var monsterCore = GetSelf();
        monsterCore.ReturnObjectData().EffectStatusList.Remove(MODIFIERTYPE.Silence);
        if (obj_eff != null)
            Go.to(obj_eff.transform, 0.5f, new GoTweenConfig().scale(0f, false).setEaseType(GoEaseType.BackIn));
        Go.Wait(GlobalController.Instance, 1f, delegate
        {
            if (obj_eff != null && obj_eff.activeSelf)
                PathologicalGames.PoolManager.Pools["pool_fx"].Despawn(obj_eff.transform);
        });

        GetComponent<LayerBehaviour>().RemoveFromList(container);
        monsterCore.GetDestroyed -= KillSilence;
    }

    void KillEffectByFloor()
    {
        GameController.Instance.EndFloorEvents -= KillEffectByFloor;
        KillSilenceMonster();
    }

    public override void KillEffect()
    {
        ObjectCore core = GetSelf();
        // Removal from ObjectCoreEffects comes first, so the icon refresh at 0.15 s draws without
        // this modifier.
        core.ObjectCoreEffects.Remove(this);
        Go.Wait(this, 0.1f, delegate { ModifierEnd(); });
        // Scheduled on GlobalController rather than this component, which is destroyed at 0.12 s,
        // before this wait ends.
        Go.Wait(GlobalController.Instance, 0.15f, delegate { Modifier.replaceIcons(core); });
        Go.Wait(this, 0.12f, delegate {
            Destroy(this);
        });
    }

    void OnDestroy()
    {
        // Returns the monster effect to the pool if the component is destroyed while the effect is
        // still active.
        if (obj_eff != null && obj_eff.activeSelf)
            PathologicalGames.PoolManager.Pools["pool_fx"].Despawn(obj_eff.transform);

        if (GameController.Instance == null) return;
        GameController.Instance.TurnEvent -= DoTimer;
    }

    void skillsOpened()
    {

    }

    void skillsClosed()
    {

    }

    void ShowSilenceText()
    {
        SendTextNotification(modifierAddText, new Vector3(), 0.01f);
    }

    public override void AddMoreSteps(int amount = 3)
    {
        if (amount == -1) amount = 3;
        timeRemaining += amount;

        // Capped to 0–9: 8 remaining plus the default 3 gives 11, clamped to 9.
        timeRemaining = Mathf.Clamp(timeRemaining, 0, 9);

        if (modifierRenderer)
        {
            modifierRenderer.Render(timeRemaining);
        }
    }
}
