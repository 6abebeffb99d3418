/*
 * Handles taps on a monster. 0.81 s after it opens, a short tap tries to start an attack event
 * with the hero, and a held secondary button opens the monster info menu. Reach depends on
 * disguise, the parent block's archer check and the hero's Ranged effect. attackEvent keeps a
 * second tap from starting another attack until a delay clears it.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using I2.Loc;

public class InputMonster : InputBehaviour
{

    private bool isInitialized = false;
    public Block parentObj;

    private ObjectDataCreature data;

    private AttackEvent attackEvent;

    protected override void CustomAwake()
    {
       
        base.CustomAwake();
        isInitialized = false;
        ClickAction = AttackMonsterByHero;
        LongClickAction = ShowMonsterInfo;
        GetComponent<ObjectMonster>().OpenAction += (System.EventArgs args) =>
        {
            Go.Wait(this, 0.81f, (obj)=> {
                isInitialized = true;
                ToggleClickHandler();
            });
            
        };
        // The block this monster sits on, used by CheckReach.
        parentObj = GetComponent<ParentObject>().parent;
        data = CoreParent.ReturnObjectData() as ObjectDataCreature;
    }

    protected override void Update()
    {
        if(isInitialized)
        base.Update();
    }

    // ATTACK
    private void AttackMonsterByHero()
    {
        // Guards: one attack at a time, none on a killed creature, none before initialization.
        if (attackEvent != null)
            return;
        if(data.isKilled)
            return;
        if (isInitialized == false)
            return;

        float addWait = 0.55f;
        if (CheckReach())
        {
            // Windfury applies on 30% of attacks: Random.value lies in 0..1, so a roll of 0.25
            // takes this branch and 0.4 does not. This branch also holds the lock for 1.1 s
            // instead of 0.55 s.
            if (CoreParent.ReturnObjectData().EffectStatusList.Contains(MODIFIERTYPE.Windfury) && Random.value <= 0.3f)
            {
                attackEvent = new AttackEvent(gameObject, ObjectHero.Instance.gameObject, AttackEvent.CALLBACKTYPE.DONTCALLBACK, true, 0.001f);
                addWait = 1.1f;
                Go.Wait(this, 0.55f, aev =>
                {
                    var newAttackEvent = new AttackEvent(ObjectHero.Instance.gameObject, gameObject, AttackEvent.CALLBACKTYPE.CALLBACK, false, 0.001f);
                });
            }
            else
            {
                attackEvent = new AttackEvent(ObjectHero.Instance.gameObject, gameObject, AttackEvent.CALLBACKTYPE.CALLBACK, false, 0.001f);
            }
        }
        else
        {
            // Out of reach: shows the localized cannot-reach text 40 units above the monster, and
            // the lock timer below still runs.
            Controller.Instance.ViewEvent(CONTROLLERSTATE.ShowText, new ShowTextArgs(ScriptLocalization.Get("Effects/eff_cantReach"), CoreParent.CenterPointTransform.position + new Vector3(0, 40f, 0f), TEXTCOLORTYPE.silver, "EffectText", this.gameObject));
        }

        GameController.Instance.EndFloorEvents += DungeonEnd;
        Go.Wait(this, addWait, obj =>
        {
            attackEvent = null;
        });
    }

    private void DungeonEnd()
    {
        isInitialized = false;
        
    }

    /// <summary>
    /// Disguised blocks reach outright; otherwise the monster is reachable when the parent block's
    /// archer check passes or, failing that, when the hero has Ranged.
    /// </summary>
    private bool CheckReach()
    {
        if (data.EffectStatusList.Contains(MODIFIERTYPE.Disguised))
        {
            CreateDialogBlob("words/words_disguised", ObjectHero.Instance.CenterPointTransform.position + new Vector3(0f, 150f, 0f));
            return false;
        }

        if (parentObj.CheckOpenedBlocksArcher())
        {
            return true;
        }
        else
        {
            if(ObjectHero.Instance.ObjectData.EffectStatusList.Contains(MODIFIERTYPE.Ranged))
            {
                return true;
            }
            return false;
        }
    }
    private void ShowMonsterInfo()
    {
        if (data.isKilled)
            return;
        if (isInitialized == false)
            return;

        // Opens the tip_monsterInfo2 menu, passing the creature id, its data and the localized
        // title in a Hashtable.
        var tmp = GetComponent<ObjectMonster>();
        var param = new System.Collections.Hashtable();
        var creatureData = (ObjectDataCreature)tmp.ReturnObjectData();
        param.Add("monsterID", creatureData.creature_id);
        param.Add("monsterDATA", creatureData);
        param.Add("leib", ScriptLocalization.Get("words/words_monsterInfo"));
        GlobalController.Instance.AddMenu("tip_monsterInfo2", param, true, "Menus");
    }

    private void CreateDialogBlob(string txt, Vector3 place)
    {
        var texts = ScriptLocalization.Get(txt);
        var bob = Instantiate(Resources.Load("DialogBlob"), new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
        Vector2[] size = { new Vector2(350f, 140f) };
        bob.GetComponent<BlobController>().INI(new string[] { texts }, size, place, BLOBPOINTER.down, 10, "gui");
        bob.GetComponent<BlobController>().EndByTime(1.5f);
    }
}
