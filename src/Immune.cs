/*
 * Gives a creature a shield that absorbs one hit. Awake spawns a pooled Holy_shield effect at the
 * creature's centre and adds HolyShield to its status list. The first hit plays the shield's
 * attack trigger, drops the status and tears the effect down. A buff event that finds special
 * abilities disallowed ends it the same way without the attack trigger. Floor end calls KillEffect
 * directly.
 */
using System;
using System.Linq;
using UnityEngine;

public class Immune : Modifier {

    Animator HolyShieldAnimator;
    GameObject HolyShieldObj;
    SpriteRendererContainer container;
    /// <summary>
    /// Set once teardown starts, so BlinkShield returns early on any later hit instead of removing
    /// the status and tearing down again.
    /// </summary>
    bool isKilled;

    public override void Awake()
    {
        base.Awake();
        GetSelf();
        core.GetHit += BlinkShield;
        core.ReturnObjectData().EffectStatusList.Add(MODIFIERTYPE.HolyShield);

        GameController.Instance.EndFloorEvents += KillEffect;

        HolyShieldObj = (PathologicalGames.PoolManager.Pools["pool_fx"].Spawn("Holy_shield", core.CenterPointTransform.position, Quaternion.identity)).gameObject;
        HolyShieldAnimator = HolyShieldObj.GetComponentInChildren<Animator>();
        // The shield's renderers are wrapped in a container and added to the creature's
        // LayerBehaviour; KillEffect removes this same container.
        container = new SpriteRendererContainer(3, 1, 1, HolyShieldObj.GetComponentsInChildren<Renderer>().ToList());
        GetComponent<LayerBehaviour>().SpriteContainers.Add(container);

        core.GetBuffEvent += CheckForContraSpell;
    }
    void CheckForContraSpell()
    {
        if (!core.AllowSpecialAbilities())
        {
            isKilled = true;
            
            core.ReturnObjectData().EffectStatusList.Remove(MODIFIERTYPE.HolyShield);
            
            this.KillEffect();
        }
    }

    public void BlinkShield(EventArgs _args)
    {
        if (isKilled) return;
        isKilled = true;
        HolyShieldAnimator.SetTrigger("attack");

        core.ReturnObjectData().EffectStatusList.Remove(MODIFIERTYPE.HolyShield);

        KillEffect();
    }


    public override void KillEffect()
    {
        // Unity's overloaded == is true once this component is destroyed, so a late event call
        // after teardown does nothing.
        if (this == null) return;

        if (GetComponent<LayerBehaviour>() != null)
            GetComponent<LayerBehaviour>().RemoveFromList(container);

        GameController.Instance.EndFloorEvents -= KillEffect;

        HolyShieldAnimator.SetTrigger("fade");

        // Teardown is staggered: ModifierEnd at 0.1 s, shield despawn at 0.6 s after the fade
        // trigger, component destroyed at 1 s. All three waits are scheduled on GlobalController
        // rather than this component.
        Go.Wait(GlobalController.Instance, 0.1f, delegate {  ModifierEnd.Invoke(); });
        Go.Wait(GlobalController.Instance, 0.6f, delegate {
            if (HolyShieldObj != null && HolyShieldObj.activeSelf)
                PathologicalGames.PoolManager.Pools["pool_fx"].Despawn(HolyShieldObj.transform);
        });

        Go.Wait(GlobalController.Instance, 1f, delegate { Destroy(this); });
    }

}
