/*
 * Handles taps on a mushroom creature. 0.7 s after it opens, a short tap starts an attack event. A
 * held secondary button shows the monster info menu when the creature's data asks for a
 * description. Reach depends only on SelfAllowToTap, and attackEvent blocks new taps until a 0.55
 * s or 1.1 s delay clears it.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using I2.Loc;

public class InputMushroom : InputBehaviour
{

    public bool isInitialized = false;

    private ObjectDataCreature data;

    private AttackEvent attackEvent;

    protected override void CustomAwake()
    {
        base.CustomAwake();
        isInitialized = false;
        // Both actions are set here but stay idle until isInitialized turns true, since Update
        // skips the base input handling until then.
        ClickAction = AttackMonsterByHero;
        LongClickAction = ShowMonsterInfo;
        GetComponent<ObjectMonster>().OpenAction += (System.EventArgs args) =>
        {
            Go.Wait(this, 0.7f, (obj) =>
            {
                isInitialized = true;
                ToggleClickHandler();
            });

        };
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
        if (attackEvent != null)
            return;
        if(data.isKilled)
            return;
        if (isInitialized == false)
            return;

        float addWait = 0.55f;
        if (CheckReach())
        {
            // Windfury always takes this branch here, with no random roll.
            if (CoreParent.ReturnObjectData().EffectStatusList.Contains(MODIFIERTYPE.Windfury))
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
                // Without Windfury the single event passes this object first, the hero second and
                // no callback, the same form as the first Windfury event.
                attackEvent = new AttackEvent(gameObject, ObjectHero.Instance.gameObject, AttackEvent.CALLBACKTYPE.DONTCALLBACK, false, 0.001f);
            }
        }
        else
        {
            Controller.Instance.ViewEvent(CONTROLLERSTATE.ShowText, new ShowTextArgs(ScriptLocalization.Get("Effects/eff_cantReach"), CoreParent.CenterPointTransform.position + new Vector3(0, 40f, 0f), TEXTCOLORTYPE.silver, "EffectText", this.gameObject));
        }

        // Every attempt past the guards subscribes DungeonEnd, which turns input off when the
        // floor ends.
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
    /// Reach is controlled only by the public SelfAllowToTap flag; no effects are checked.
    /// </summary>
    private bool CheckReach()
    {
        if (!SelfAllowToTap)
            return false;
        return true;
    }
    private void ShowMonsterInfo()
    {
        if (data.isKilled)
            return;
        if (isInitialized == false)
            return;
        var tmp = GetComponent<ObjectMonster>();

        // Creatures without needDescription show no info menu.
        if (!tmp.ObjectData.needDescription)
            return;

        var param = new System.Collections.Hashtable();
        var creatureData = (ObjectDataCreature)tmp.ReturnObjectData();
        param.Add("monsterID", creatureData.creature_id);
        param.Add("monsterDATA", creatureData);
        param.Add("leib", ScriptLocalization.Get("words/words_monsterInfo"));
        GlobalController.Instance.AddMenu("tip_monsterInfo2", param, true, "Menus");
    }

    /// <summary>
    /// Spawns a DialogBlob prefab showing one localized line in a 350 by 140 box at place, and ends
    /// it after 1.5 s.
    /// </summary>
    private void CreateDialogBlob(string txt, Vector3 place)
    {
        var texts = ScriptLocalization.Get(txt);
        var bob = Instantiate(Resources.Load("DialogBlob"), new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
        Vector2[] size = { new Vector2(350f, 140f) };
        bob.GetComponent<BlobController>().INI(new string[] { texts }, size, place, BLOBPOINTER.down, 10, "gui");
        bob.GetComponent<BlobController>().EndByTime(1.5f);
    }
}
