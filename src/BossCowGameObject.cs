/*
 * Runs a Unity boss fight in which damage, HP-threshold attacks and death all flow through one
 * chained damage event. InitializeHealthBar must run before any GetDamage call: it builds the boss
 * data from the monster object, queues the HP-fraction milestones and subscribes CowEncounter and
 * then CheckKill. Each GetDamage shows a damage number, lowers HP, updates the bar and invokes
 * those listeners. Passing a milestone triggers a second attack and pauses element spawning for
 * 1.5 seconds. At zero HP the udders are hidden, the bar is removed, the win is reported, and the
 * object is disabled 2.8 seconds later.
 */
using System.Collections.Generic;
using UnityEngine;
public class BossCowGameObject : BaseBossGameObject
{
    [SerializeField] ObjectMonster bossDataObject;
    [SerializeField] List<SpriteRenderer> armPiecesList = new List<SpriteRenderer>();
    [SerializeField] List<Animator> TitsAnimatorList = new List<Animator>();
    [SerializeField] ParticleSystem steam_ps;
    [SerializeField] Animator CowBlow1;
    [SerializeField] Animator CowBlow2;
    /// <summary>
    /// Fractions of base HP in descending order; CowEncounter only checks the head, so the enqueue
    /// order matters.
    /// </summary>
    private Queue<float> cowMilestones = new Queue<float>();

    /// <summary>
    /// Set on enable and cleared on disable, so it points at the copy enabled most recently.
    /// </summary>
    public static BossCowGameObject Instance;

    /// <summary>
    /// Starts with an empty handler so invoking it never hits null, even after both real handlers
    /// remove themselves.
    /// </summary>
    event BossCallBack BossDamageListener = () => { };

    protected override void OnEnable()
    {
        base.OnEnable();
        Instance = this;
    }
    protected override void OnDisable()
    {
        base.OnDisable();
        Instance = null;
    }
    public void ShakeCamera()
    {
        // Integer Random.Range excludes its upper bound, so each shake offset falls between -20
        // and 20.
        Go.to(Camera.main.transform, 0.6f, new GoTweenConfig().shake(new Vector3(Random.Range(-20, 21), Random.Range(-20, 21), 1f), GoShakeType.Position, 1, false).setEaseType(GoEaseType.SineIn));
    }

    public void SetArmsLayer(int id, int id2)
    {
        for (int i = 0; i < armPiecesList.Count; i++)
        {
            armPiecesList[i].renderer.sortingLayerID = id;
            armPiecesList[i].renderer.sortingOrder = id2;
        }
    }

    public void PlayCowSteamEffect()
    {
        steam_ps.Play(true);
    }
    public void PlayFirstCowBlowEffect()
    {
        CowBlow1.gameObject.SetActive(true);
        CowBlow1.Play("Cow_Blow");
    }
    public void PlaySecondCowBlowEffect()
    {
        CowBlow2.gameObject.SetActive(true);
        CowBlow2.Play("Cow_Blow");
    }
    public void TitsAttack()
    {
        Go.to(Camera.main.transform, 0.34f, new GoTweenConfig().shake(new Vector3(Random.Range(-20, 21), Random.Range(-20, 21), 0), GoShakeType.Position, 1, false).setEaseType(GoEaseType.SineIn).setDelay(0.1f));

        // Returning here also skips the stage increment and the KillTits call below.
        if (TitsAnimatorList.Count == 0)
            return;

        for (int i = 0; i < TitsAnimatorList.Count; i++)
        {
            TitsAnimatorList[i].Play("attack1");
            ZombieCowUdderHandler ud = TitsAnimatorList[i].GetComponent<ZombieCowUdderHandler>();
            // The closure captures ud, which is declared inside the loop, so each delayed call
            // gets its own udder handler.
            Go.Wait(this, 0.25f, (obj1) =>
            {
                PlayFire(ud);
            });
        }
        SceneManagerBoss.Instance.stage++;
        // Each attack advances the stage by one, capped at 2.
        SceneManagerBoss.Instance.stage = Mathf.Clamp(SceneManagerBoss.Instance.stage, 0, 2);
        // Udders are hidden after 0.5 s, after the 0.25 s fire callbacks have run.
        Go.Wait(this, 0.5f, (obj) =>
        {
            KillTits();
        });
    }

    void PlayFire(ZombieCowUdderHandler udder)
    {

    }

    public void KillTits()
    {
        for (int i = 0; i < TitsAnimatorList.Count; i++)
        {
            Animator bodyPart = TitsAnimatorList[i];
            bodyPart.gameObject.SetActive(false);
        }
    }
    public override void GetDamage(float val, bool isCritical)
    {
        Blink();
        if (isCritical)
        {
            // A critical hit shows golden text and shakes the camera; a normal hit shows silver
            // text with no shake.
            Controller.Instance.ViewEvent(CONTROLLERSTATE.ShowText, new ShowTextArgs(val.ToString(), transform.position + new Vector3(160f, 40f, 0), TEXTCOLORTYPE.golden, "DamageText", gameObject, 1f));
            Go.to(Camera.main.transform, 0.34f, new GoTweenConfig().shake(new Vector3(Random.Range(-20, 21), Random.Range(-20, 21), 0), GoShakeType.Position, 1, false).setEaseType(GoEaseType.SineIn).setDelay(0.1f));
        }
        else
        {
            Controller.Instance.ViewEvent(CONTROLLERSTATE.ShowText, new ShowTextArgs(val.ToString(), transform.position + new Vector3(160f, 40f, 0), TEXTCOLORTYPE.silver, "DamageText", gameObject, 1f));
        }
        // HP is not clamped, so it can drop below zero and the bar receives a negative ratio.
        bossData.HP -= val;
        BossHpBarHandler.UpdateBar(bossData.HP / bossData.BaseHP);
        // Runs CowEncounter before CheckKill, in the order they were subscribed.
        BossDamageListener();
    }

    public override void Attack()
    {
        bossAnimator.SetTrigger("attack");
    }

    public override void Appear()
    {
        bossAnimator.enabled = true;
        if (!DataController.CurrentData.GetGameState("boss_bigCowAppear", false))
        {
            DataController.CurrentData.SetGameState("boss_bigCowAppear", true);
        }
    }

    public void MakeIdleSound()
    {
        string[] arr = { "zombiecow_idle_01", "zombiecow_idle_02", "zombiecow_idle_03", "zombiecow_idle_04", "zombiecow_idle_05", "zombiecow_idle_06" };
        // Random.Range(0, 6) returns 0 to 5, one index for each of the six clip names.
        SoundManager.PlaySFX(arr[Random.Range(0, 6)]);
    }

    public override void SetPlace()
    {
        SoundManager.PlaySFX("zombiecow_appears");
        GlobalTransform.position = new Vector3(0, 20, 0);
        SelfTransform.localScale = new Vector3(0, 0, 0);
    }

    public override void InitializeHealthBar()
    {
        bossDataObject.Initialize(true);
        bossDataObject.OpenEvent();
        bossDataObject.RecalculateCenterPosition();
        // The second argument is the current value of the "AT" vital parameter.
        bossData = new BossData(bossDataObject.HP_VALUE, bossDataObject.ReturnObjectData().VitalParameteres.Params["AT"].CurrentValue);
        cowMilestones.Enqueue(0.66f);
        cowMilestones.Enqueue(0.33f);
        BossDamageListener += CowEncounter;
        BossDamageListener += CheckKill;
        Go.Wait(this, 2f, (obj) =>
        {
            SetArmsLayer(4, -2);
        });
    }

    private void SetAnimationIdle()
    {
        bossAnimator.Play("idel2");
    }

    void CowEncounter()
    {
        // Peek would throw on an empty queue, but the handler unsubscribes itself once the queue
        // empties.
        float nextMilestone = cowMilestones.Peek();
        float currentHP = bossData.HP / bossData.BaseHP;
        // For example, with BaseHP 900 and HP 500 the ratio is 0.555, which is at or below 0.66,
        // so that milestone is dequeued. Only one milestone is dequeued per hit, so a hit that
        // passes both 0.66 and 0.33 leaves 0.33 for the next hit.
        if (currentHP <= nextMilestone)
        {

            cowMilestones.Dequeue();
            bossAnimator.SetTrigger("attack2");
            SceneManagerBoss.Instance.SpawnElements = false;
            Go.Wait(this, 1.5f, (objWait) =>
            {
                SceneManagerBoss.Instance.SpawnElements = true;
            });
        }
        if (cowMilestones.Count == 0)
        {
            BossDamageListener -= CowEncounter;
        }
    }
    public override void CheckKill()
    {
        // HP of exactly zero counts as dead.
        if (bossData.HP > 0) return;
        KillTits();
        SceneManagerBoss.Instance.SpawnElements = false;
        SetArmsLayer(0, 4);
        bossAnimator.SetTrigger("die");
        RemoveShadow();
        BossHpBarHandler.RemoveBar();
        Go.Wait(this, 2.8f, (objKill) =>
        {
            gameObject.SetActive(false);
        });
        // Unsubscribing keeps later hits from repeating the death sequence.
        BossDamageListener -= CheckKill;
        SceneManagerBoss.Instance.WinBossHandler();
        DataController.CurrentData.SetGameState("boss_bigCowAppear", false);
        var unDeadDieAnimSound = SoundManager.Load("undead_01");
        SoundManager.PlayImmediately(unDeadDieAnimSound);
    }
}
