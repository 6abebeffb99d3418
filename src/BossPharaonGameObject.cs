/*
 * Drives the pharaoh boss, which changes form once its HP falls to half of base.
 * InitializeHealthBar hooks TransformToAphosis to HP changes. That handler unhooks itself, swaps
 * the attack animation, name and attack sounds, plays a blink and camera shake, and subscribes
 * MakeTurn to battle turns. From then on, every fourth turn triggers Roar, which damages the hero
 * and applies Silence. The sound and shake methods are public hooks with no caller in this class.
 */
using System.Collections.Generic;
using UnityEngine;

public class BossPharaonGameObject : BaseBossGameObject {
    [SerializeField]private ObjectMonster bossDataObject;
    /// <summary>
    /// Counts battle turns since the last roar and only advances after the transformation.
    /// </summary>
    int turns;

    public void ShakeCamera()
    {
        // The integer Random.Range excludes its upper bound, so each offset is between -20 and 20.
        Go.to(Camera.main.transform, 0.6f, new GoTweenConfig().shake(new Vector3(Random.Range(-20, 21), Random.Range(-20, 21), 1), GoShakeType.Position).setEaseType(GoEaseType.SineIn));
    }

    public void AppearSound()
    {
        SoundManager.PlaySFX("pharaoh_appears");
    }

    public void AppearSoundMonster()
    {
        SoundManager.PlaySFX("pharaoh_monster_appears");
    }

    public void DeathSound()
    {
        SoundManager.PlaySFX("pharaoh_monster_death");
    }

    public void MakeAttackSound()
    {
        string[] sounds = { "goblin_king_attack_01", "goblin_king_attack_02" };
        // The integer range (0, 2) picks index 0 or 1.
        SoundManager.PlaySFX(sounds[Random.Range(0,2)]);
    }

    public void MakeAttackSound2()
    {
        SoundManager.PlaySFX("goblin_king_attack_03");
    }

    public void MakeIdleSound()
    {
        string[] sounds = { "goblin_king_idle_01", "goblin_king_idle_02", "goblin_king_idle_03", "goblin_king_idle_04", "goblin_king_idle_05", "goblin_king_idle_06" };
        SoundManager.PlaySFX(sounds[Random.Range(0, 6)]);
    }


    public override void SetPlace()
    {
        GlobalTransform.position = new Vector3(0f, 125f, 0f);
        // The boss starts at zero scale.
        SelfTransform.localScale = new Vector3(0f, 0f, 0f);
    }

    public override void InitializeHealthBar()
    {
        bossDataObject.Initialize(true);
        bossDataObject.OpenEvent();
        bossDataObject.RecalculateCenterPosition();
        // The handler unsubscribes itself once it fires, so it runs only once.
        bossDataObject.OnHpChangeEvent += TransformToAphosis;
    }


    void MakeTurn()
    {
        // A destroyed boss stops listening for battle turns.
        if (this == null || bossDataObject == null)
        {
            GameController.BattleTurnEvent -= MakeTurn;
            return;
        }

        // A dead boss no longer counts turns.
        if (bossDataObject.HP_VALUE <= 0) return;

        turns++;
        // Turns 1 to 3 do nothing, turn 4 roars and resets the count, and turn 8 roars again.
        if(turns == 4)
        {
            Roar();
            turns = 0;
        }
       
    }

    void Roar()
    {
        bossAnimator.SetTrigger("attack3");
        ObjectHero.Instance.RecieveDamageAction(new AttackData(2, ELEMENT.phys, 0f, new List<MODIFIERTYPE> { MODIFIERTYPE.none }, null));
        ObjectHero.Instance.AddEffect("Silence", 100f, -1);
    }

    void TransformToAphosis()
    {
        // With a base HP of 200, nothing happens while HP is above 100, and the boss transforms at
        // 100 or below.
        if (bossDataObject.HP_VALUE >
            bossDataObject.ReturnObjectData().VitalParameteres.Params
            ["HP"].BaseValue * 0.5f) return;

        // Unsubscribe first so later HP changes can't run the transformation again.
        bossDataObject.OnHpChangeEvent -=TransformToAphosis;

        bossDataObject.gameObject.GetComponent<AttackCreatureBehaviour>().ChangeAttackAnimationId("attack2");
        bossDataObject.gameObject.GetComponent<UiMonsterBehaviour>().SetName("BigPharaonApophis");

        // Turn counting and roars begin only from this point.
        GameController.BattleTurnEvent += MakeTurn;
        Messenger.Broadcast("CameraWhiteBlink", 0.1f);
        Blink();
    }

    protected override void Blink()
    {
        Go.to(Camera.main.transform, 0.6f, new GoTweenConfig().shake(new Vector3(Random.Range(-20, 21), Random.Range(-20, 21), 1), GoShakeType.Position).setEaseType(GoEaseType.SineIn));

        for (var i = 0; i < boss_pieces.Count; i++)
        {
            int index = i;
            Go.to(boss_pieces[index], 0.1f, new GoTweenConfig().colorProp("color", new Color(0f, 0f, 0f, 1f), false).setIterations(2, GoLoopType.PingPong).setEaseType(GoEaseType.SineOut));
        }
        // Staggered waits play idle2 after 0.1 s and grim after 0.3 s, both during the 0.6 s
        // camera shake.
        Go.Wait(this, 0.1f, delegate
        {
            bossAnimator.SetTrigger("idle2");
            AppearSoundMonster();
        });

        Go.Wait(this, 0.3f, delegate
        {
            bossAnimator.SetTrigger("grim");
        });

        GetComponentInParent<AttackCreatureBehaviour>().fx_attack = new string[] { "pharaoh_monster_attack_01", "pharaoh_monster_attack_02"  , "pharaoh_monster_attack_03"};
    }
}
