/*
 * Runs one exchange of blows between two creatures as a coroutine hosted on the EventManager. It
 * starts as soon as the object is constructed. GetAttackSide fills Sides with two entries, each a
 * striker and its list of targets, in the order chosen by status effects. PerformAttack then plays
 * each side's hits with a pause between them, after possibly adding an extra hit on the fiend or
 * redirecting a clumsy striker. The battle turn events fire around the whole sequence.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;


public class AttackEvent
{
    public enum CALLBACKTYPE {
        CALLBACK,
        DONTCALLBACK
    }

    public CALLBACKTYPE callBackType;
    public GameObject Attacker;
    public GameObject Defender;

    ObjectDataCreature AttackerData;
    ObjectDataCreature DefenderData;
    /// <summary>
    /// Caller override: when true, GetAttackSide always lets the attacker strike first.
    /// </summary>
    bool attackerIsFirst;
    /// <summary>
    /// The side flagged isFiend, checking the attacker first; it stays null when neither side is
    /// flagged.
    /// </summary>
    GameObject Fiend;

    /// <summary>
    /// Rebuilt on each GetAttackSide call; index 0 strikes first and index 1 answers.
    /// </summary>
    public List<SideEnity> Sides = new List<SideEnity>();

    float delay = 0.001f;
    public AttackEvent (GameObject Attacker, GameObject Defender,CALLBACKTYPE callBackType,bool attackerIsFirst = false, float delay = 0.001f) {
        

        this.Attacker = Attacker;
        this.Defender = Defender;
        this.delay = delay;

        AttackerData = Attacker.GetComponent<ObjectCore>().ReturnObjectData() as ObjectDataCreature;
        DefenderData = Defender.GetComponent<ObjectCore>().ReturnObjectData() as ObjectDataCreature;


        this.attackerIsFirst = attackerIsFirst;
        this.callBackType = callBackType;


        if (AttackerData.isFiend) {
            Fiend = Attacker;
        } else if (DefenderData.isFiend) {
            Fiend = Defender;
        }

      

        // EventManager.Instance creates its host GameObject if none exists, so the coroutine
        // always has a runner.
        EventManager.Instance.StartCoroutine(PerformAttack());
    }

    IEnumerator PerformAttack () {

        

        GetAttackSide();
        GameController.BattleTurnEvent();
        GameController.Instance.TurnEvent();

        for (int i = 0; i < this.Sides.Count; i++) {
            


            if (this.Sides[i].Side == null) { break; }



            // A hit goes to Sequence[0] below, so this adds a second strike on the fiend. For
            // example, a hero whose target is the fiend hits it twice when the morale roll passes.
            if (this.Sides[i].Side != Fiend && CheckHeroDoubleStrike()) {
                this.Sides[i].Sequence.Add(Fiend);

            }

            // Clumsy redirects the side's hits half the time, when Random.value is 0.5 or more.
            if (this.Sides [i].Side.GetComponent<ObjectCore> ().ReturnObjectData ().EffectStatusList.Contains (MODIFIERTYPE.Clumsy) && UnityEngine.Random.value >= 0.5f) {

                List<GameObject> creaturesToKill = new List<GameObject> ();
                creaturesToKill.Add (ObjectHero.Instance.gameObject);
                for (int id = 0; id < ObjectMonster.ActiveMonster_list.Count; id++) {
                    creaturesToKill.Add (ObjectMonster.ActiveMonster_list [id].gameObject);
                }

                // The two fighters are excluded, so a clumsy blow lands only on a bystander, and
                // only if one exists.
                creaturesToKill.Remove (Attacker);
                creaturesToKill.Remove (Defender);

                if (creaturesToKill.Count > 0) {
                    string eff_tag = I2.Loc.ScriptLocalization.Get("Effects/eff_clumsy");
                    Sides [i].Side.GetComponent<ObjectCore>().MakeDialogBuble(eff_tag);
                    // Clearing first drops every planned hit, any double-strike extra included,
                    // leaving just the random bystander.
                    this.Sides [i].Sequence.Clear ();
                    this.Sides [i].Sequence.Add (creaturesToKill [UnityEngine.Random.Range (0, creaturesToKill.Count)]);
                }
            }



                for (int k = 0; k < this.Sides[i].Sequence.Count; k ++) {
                    if (this.Sides[i].Sequence[k] == null) { continue; }
                    // With DONTCALLBACK the second side never answers; its Sequence is skipped
                    // entirely.
                    if (i == 1 && callBackType == CALLBACKTYPE.DONTCALLBACK) { break;}


                    Sides[i].Side.GetComponent<AttackCreatureBehaviour>().SendHitAgainst(this.Sides[i].Sequence[k], delay:delay);

                    // Hits are spaced 0.4 seconds apart.
                    yield return new WaitForSeconds(0.4f);


                    
                }

        }
        yield return 0;
        // Runs after both sides finish, closing the BattleTurnEvent opened at the start.
        GameController.BattleTurnEventEnd();

    }

    public class SideEnity {
        public GameObject Side;
        public List<GameObject> Sequence;

        public SideEnity(GameObject Side, List<GameObject> Targets) {
            this.Side = Side; Sequence = Targets;
        }
    }


    /// <summary>
    /// Chance comes from the hero's MoraleValues entry for the current morale, and only above
    /// normal morale; otherwise it is 0. A chance of 0.3 passes when Random.value is 0.3 or less.
    /// </summary>
    public bool CheckHeroDoubleStrike() {

        float chanceOfDouble = 0;

        if (ObjectHero.Instance.HeroMorale > MORALE.normal) {
            chanceOfDouble = DataController.CurrentData.current_hero.MoraleValues[ObjectHero.Instance.HeroMorale];
        }

        if (UnityEngine.Random.value <= chanceOfDouble) { return true; }

        return false;
    }

    /// <summary>
    /// Later checks override earlier ones. Defender Shock sets attacker-first, attacker Shock
    /// clears it, and then Pamphlet, Retaliation, a 50% WingBoots roll or the constructor flag each
    /// force it on. For example, both sides shocked gives defender-first, unless Pamphlet also
    /// applies.
    /// </summary>
    GameObject[,] GetAttackSide () {

        GameObject[,] Sides = new GameObject[2,2];

        bool attackerIsFirst = false;
        if (DefenderData.EffectStatusList.Contains(MODIFIERTYPE.Shock)) {
            attackerIsFirst = true;
        }

        if (AttackerData.EffectStatusList.Contains(MODIFIERTYPE.Shock)) {
            attackerIsFirst = false;
        }

        if (AttackerData.EffectStatusList.Contains(MODIFIERTYPE.Pamphlet)) {
            attackerIsFirst = true;
        }
        if (AttackerData.EffectStatusList.Contains(MODIFIERTYPE.Retaliation)) {
            attackerIsFirst = true;
        }
        if (AttackerData.EffectStatusList.Contains (MODIFIERTYPE.WingBoots) && UnityEngine.Random.value <= 0.5f) {
            attackerIsFirst = true;
        }

        if (this.attackerIsFirst) {
            attackerIsFirst = true;
        }

        this.Sides.Clear ();

        if (attackerIsFirst) {
            this.Sides.Add (new SideEnity (Attacker, new List<GameObject> () { Defender }));
            this.Sides.Add (new SideEnity (Defender, new List<GameObject>() { Attacker } ));
        } else {
            this.Sides.Add (new SideEnity (Defender, new List<GameObject>() { Attacker }));
            this.Sides.Add (new SideEnity (Attacker, new List<GameObject>() { Defender }));
        }



        return Sides;
    }
}
