using UnityEngine;
using System.Collections.Generic;
using I2.Loc;

/// <summary>
/// A creature's melee strike: the attack animation and sound, the accuracy roll, and the hit that
/// reaches the target's RecieveDamageAction after the given delay.
/// </summary>
public class AttackCreatureBehaviour : CoreBehaviour
{
    [SerializeField]
    public string[] fx_attack = new string[0];

    [SerializeField]
    string attackAnimationId = "attack";

    public void ChangeAttackAnimationId(string id)
    {
        attackAnimationId = id;
    }

    public void PlayAttackAnimation()
    {
        Animator animator = GetComponentInChildren<Animator>();
        if (animator != null)
            animator.SetTrigger(attackAnimationId);

        if (fx_attack.Length > 0)
            SoundManager.PlaySFX(fx_attack[Random.Range(0, fx_attack.Length)]);
    }

    /// <summary>
    /// A sleeping creature does not strike. A roll in 0..101 above ACCURACY misses. Otherwise the
    /// hit carries the creature's raw damage, its damage element and its CRIT as crit chance (100
    /// while it holds GuaranteeCrtitical, which is read before AttackAction can clear it).
    /// </summary>
    public void SendHitAgainst(GameObject target, float delay = 0.001f)
    {
        ObjectCore targetCore = target.GetComponent<ObjectCore>();
        ObjectDataCreature data = CoreParent.ReturnObjectData() as ObjectDataCreature;

        if (data.EffectStatusList.Contains(MODIFIERTYPE.Sleep))
            return;

        PlayAttackAnimation();

        if (Random.Range(0f, 101f) > data.VitalParameteres.Params["ACCURACY"].CurrentValue)
        {
            Controller.Instance.ViewEvent(CONTROLLERSTATE.ShowText, new ShowTextArgs(ScriptLocalization.Get("Effects/eff_miss"), targetCore.CenterPointTransform.position + new Vector3(0, 40, 0), TEXTCOLORTYPE.silver, "EffectText", target));
            string[] missSounds = { "swing", "swing2", "swing3" };
            SoundManager.PlaySFX(missSounds[Random.Range(0, 3)]);
            targetCore.GetMissed(null);
            CoreParent.AttackActionFailed(MODIFIERTYPE.none);
            CoreParent.AttackActionFailedRaw();
            return;
        }

        float critChance = data.VitalParameteres.Params["CRIT"].CurrentValue;
        if (data.EffectStatusList.Contains(MODIFIERTYPE.GuaranteeCrtitical))
            critChance = 100;

        List<MODIFIERTYPE> mods = new List<MODIFIERTYPE>() { MODIFIERTYPE.Weapon };
        if (data.EffectStatusList.Contains(MODIFIERTYPE.Piercing))
            mods.Add(MODIFIERTYPE.Piercing);

        AttackData attack = new AttackData(CoreParent.TakeRawDamage(), data.damageElement, critChance, mods, CoreParent);

        CoreParent.AttackAction(targetCore);
        ObjectCore.AttackActionGlobal(CoreParent, targetCore);
        ObjectCore.AttackActionEvent();

        Go.Wait(this, delay, (obj) =>
        {
            if (targetCore == null)
                return;
            targetCore.RecieveDamageAction(attack);
            targetCore.GetBuffAferAttackEvent();
        });
    }
}
