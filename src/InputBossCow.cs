/*
 * Handles taps on the boss: 0.7 s after the object opens, a tap can start an attack event between
 * the hero and this object. ClickAction does nothing until SetAttackAllowance is called. The
 * static Instance points at this component and is cleared when it is disabled.
 */
using System.Linq;
using UnityEngine;
using I2.Loc;

public class InputBossCow : InputBehaviour
{
    public bool isInitialized = false;
    private ObjectDataCreature data;

    private AttackEvent attackEvent;

    public static InputBossCow Instance;

    /// <summary>
    /// Enables attacks on tap, which CustomAwake leaves empty.
    /// </summary>
    public void SetAttackAllowance()
    {
        ClickAction = AttackMonsterByHero;
    }

    protected override void CustomAwake()
    {
        Instance = this;
        base.CustomAwake();
        isInitialized = false;
        ClickAction = () => { };
        LongClickAction = ShowMonsterInfo;
        // Input starts 0.7 s after OpenAction, and ToggleClickHandler drops hits for the rest of
        // that frame.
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


    void OnDisable()
    {
        Instance = null;
    }

    protected override void Update()
    {
        if (isInitialized)
            base.Update();
    }

    // ATTACK
    private void AttackMonsterByHero()
    {
        // attackEvent works as a lock: taps are ignored until it is cleared addWait seconds later,
        // 0.55 s normally or 1.1 s with Windfury.
        if (attackEvent != null)
            return;
        if (data.isKilled)
            return;
        if (isInitialized == false)
            return;

        float addWait = 0.55f;
        if (CheckReach())
        {
            // With Windfury the boss always takes this branch: a first event with this object
            // passed first and no callback, then 0.55 s later one in the plain order with a
            // callback.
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
                attackEvent = new AttackEvent(ObjectHero.Instance.gameObject, gameObject, AttackEvent.CALLBACKTYPE.CALLBACK, false, 0.001f);
            }
        }
        else
        {
            Controller.Instance.ViewEvent(CONTROLLERSTATE.ShowText, new ShowTextArgs(ScriptLocalization.Get("Effects/eff_cantReach"), CoreParent.CenterPointTransform.position + new Vector3(0, 40f, 0f), TEXTCOLORTYPE.silver, "EffectText", this.gameObject));
        }

        // Every attempt that passes the guards subscribes DungeonEnd, which turns input off when
        // the floor ends.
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
    /// Only the Disguised effect blocks reach, and it also shows a speech blob 150 units above the
    /// hero.
    /// </summary>
    private bool CheckReach()
    {
        
        if (data.EffectStatusList.Contains(MODIFIERTYPE.Disguised))
        {
            CreateDialogBlob("words/words_disguised", ObjectHero.Instance.CenterPointTransform.position + new Vector3(0f, 150f, 0f));
            return false;
        }

        return true;
    }
    private void ShowMonsterInfo()
    {
        
    }

    /// <summary>
    /// Spawns a DialogBlob prefab with the localized text at place, pointer down, and ends it after
    /// 1.5 s.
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
