/*
 * Puts a monster to sleep, but only when its monsterType is 0. Such a monster has its crosses
 * cleared and gets the Sleep status. It also gets a pooled efx_sleep particle parented to it and a
 * 2d_bardHit view object, and it listens for its next damage. Ending by damage, through
 * ModifierEnd, or through KillEffect on floor end detaches the handlers. It also stops the
 * particles, drops the status and clears the crosses.
 */
using UnityEngine;

public class Sleep : Modifier {

    VitalBuff VitalBuff;
    float chanceToStun = 1f;

    ParticleSystem sleep_eff;

    public override void Awake()
    {
        // The owner must be an ObjectMonster: the as cast is read without a null check, before
        // base setup runs.
        ObjectCore core = GetSelf();

        if ((int)(core as ObjectMonster).monsterType != 0)
            return;

        base.Awake();

        modifierFxID = "efx_stun";
        spriteID = "mod_sleep";
        colType = TEXTCOLORTYPE.silver;
        modifierType = MODIFIERTYPE.Sleep;
        timeRemaining = 1;

        AddRenderer();

        merge = true;
        GameController.Instance.TurnEvent += DoTimer;

        // += keeps any delegate already in ModifierEnd and adds this cleanup after it.
        ModifierEnd += delegate() 
        {
            GameController.Instance.TurnEvent -= DoTimer;
            GameController.Instance.EndFloorEvents -= KillEffect;

            if (sleep_eff != null)
                sleep_eff.Stop();

            core.ReturnObjectData().EffectStatusList.Remove(MODIFIERTYPE.Sleep);

            var _mob = (ObjectMonster)core;
            _mob.SetCrosses(null);
            _mob.RecieveDamageActionEnd -= AwakeMob;
        };

        // True whenever this point is reached, since Awake returned earlier for any other
        // monsterType.
        if ((int)(core as ObjectMonster).monsterType == 0)
        {
            var monster = (ObjectMonster)core;

            monster.RemoveCrosses();

            core.ReturnObjectData().EffectStatusList.Add(MODIFIERTYPE.Sleep);

            var spawnedEffect = PathologicalGames.PoolManager.Pools["pool_fx"].Spawn("efx_sleep", core.CenterPointTransform.position + new Vector3(0, 50, 0));
            Controller.Instance.ViewEvent(CONTROLLERSTATE.SpawnViewObj,
                new GenericSpawnArgs("2d_bardHit", string.Empty, monster.CenterPointTransform.position, Quaternion.identity));

            // Parenting the pooled effect to the monster makes it follow the monster.
            spawnedEffect.parent = core.gameObject.transform;
            // Any damage that reaches RecieveDamageActionEnd wakes the monster through AwakeMob,
            // which runs ModifierEnd.
            monster.RecieveDamageActionEnd += AwakeMob;
            sleep_eff = spawnedEffect.GetComponent<ParticleSystem>();

            GameController.Instance.EndFloorEvents += KillEffect;
        }

        HeroDummy.Instance.AnimationTrigger("spell");
    }

    void KillSleep()
    {
        GameController.Instance.TurnEvent -= DoTimer;
        sleep_eff.Stop();
    }

    public override void KillEffect()
    {
        // Force-stops the auto-destructing particle, then detaches the floor handler before base
        // teardown.
        if (sleep_eff != null && sleep_eff.GetComponent<CFX_AutoDestructShuriken>()!=null)
        {
            sleep_eff.GetComponent<CFX_AutoDestructShuriken>().ForseStop();
        }

        GameController.Instance.EndFloorEvents -= KillEffect;

        base.KillEffect();
    }

    void AwakeMob(AttackData args)
    {
        ModifierEnd();
    }

    bool CheckStun()
    {
        float value = UnityEngine.Random.value;
        // With chanceToStun at 1, any Random.value from 0 to 1 passes, shows the text and returns
        // false.
        if (value <= chanceToStun)
        {
            SendTextNotification(modifierAddText, new Vector3(), 0.01f);
            return false;
        }
        return true;
    }

    public override void AddMoreSteps(int amount = 3)
    {
        // -1 stands for the default 3 turns; each extension also replays the effect notification.
        if (amount == -1) amount = 3;
        SendEffectNotification(new Vector3(0, 20, -10), new Vector3(60, 0, 0));
        timeRemaining += amount;
        if (modifierRenderer)
        {
            modifierRenderer.Render(timeRemaining);
        }
    }

    public override void IniTimer(int amount)
    {
        if (amount == -1) return;
        timeRemaining = amount;
        if (modifierRenderer)
        {
            modifierRenderer.Render(timeRemaining);
        }
    }
}
