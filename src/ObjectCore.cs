/*
 * A base MonoBehaviour for game objects. It adds itself to a shared static list in Awake and
 * removes itself in OnDestroy. It caches a center point and offers event delegates that subclasses
 * and listeners fire. It attaches Modifier components by type name through AddEffect. Status
 * checks read data from ReturnObjectData, which returns null here, so subclasses must override it
 * before AllowSpecialAbilities or CheckSilenceEffect run.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using DG.Tweening;
using System.Linq;

/// <summary>
/// ObjectCore and ObjectCore2 here are generic type parameters, so inside this declaration
/// ObjectCore means the parameter, not the class; AttackActionGlobal closes both with the class.
/// </summary>
public delegate void ObjectCoreDel<ObjectCore, ObjectCore2>(ObjectCore self, ObjectCore target);

public class ObjectCore : MonoBehaviour
{

    public enum BUFFHANDLER
    {
        add,
        kill,
        killAll,
        replace
    }

    public List<Modifier> ObjectCoreEffects = new List<Modifier>();

    /// <summary>
    /// This list is shared by every instance and holds each object that has run Awake and not yet
    /// been destroyed.
    /// </summary>
    public static List<ObjectCore> AllObjectsList = new List<ObjectCore>();
    public Transform CenterPointTransform;
    public Transform selfTransform;
    protected BoxCollider boxCollider;

    /// <summary>
    /// Every event starts as an empty delegate, so it can be invoked without a null check while
    /// nothing is subscribed.
    /// </summary>
    public System.Action<EventArgs> RecieveDamageAction = delegate (EventArgs args) { };
    public System.Action<EventArgs> RecieveDamageWithoutMissAction = delegate (EventArgs args) { };
    public System.Action<AttackData> RecieveDamageActionEnd = delegate (AttackData args) { };
    public System.Action<EventArgs> GetHit = delegate (EventArgs args) { };
    public System.Action<EventArgs> GetMissed = delegate (EventArgs args) { };
    public System.Action<ObjectCore> GetDestroyed = delegate (ObjectCore args) { };
    public System.Action GetDestroyedDirty = delegate () { };


    //static event
    public static System.Action<ObjectCore> GetDestroyedGlobal = delegate (ObjectCore args) { };

    public System.Action<EventArgs> OpenAction = delegate (EventArgs args) { };

    //static event
    public static System.Action<ObjectCore> OpenActionGlobal = delegate (ObjectCore args) { };
    public static ObjectCoreDel<ObjectCore, ObjectCore> AttackActionGlobal = delegate (ObjectCore args, ObjectCore args2) { };




    private System.Action<ObjectCore> _AttackAction = delegate (ObjectCore a) { };
    public System.Action<MODIFIERTYPE> AttackActionFailed = delegate (MODIFIERTYPE a) { };
    public System.Action AttackActionFailedRaw = delegate () { };
    public static System.Action AttackActionEvent = delegate () { };
    public System.Action<EventArgs> RenderUiEvent = delegate (EventArgs args) { };
    public System.Action SendProjecticlesEvent = delegate () { };
    public System.Action GetBuffEvent = delegate () { };
    public System.Action GetBuffAferAttackEvent = delegate () { };
    public System.Action OnHpChangeEvent = delegate () { }; 

    /// <summary>
    /// A plain assignment through this property replaces all current subscribers, while += reads
    /// the field, combines and writes it back.
    /// </summary>
    public System.Action<ObjectCore> AttackAction
    {
        get { return _AttackAction; }
        set { _AttackAction = value; }
    }

    // Use this for initialization
    void Awake()
    {
        selfTransform = this.transform;
        // This position is a snapshot, so RecalculateCenterPosition must be called after the
        // object or its center point moves.
        if (CenterPointTransform != null)
        {
            centeredPosition = CenterPointTransform.position;
        }


        else
        {
            centeredPosition = selfTransform.GetCentroid();
        }


        // Registration happens before CustomAwake, so subclass setup already finds this object in
        // AllObjectsList.
        AllObjectsList.Add(this);

        CustomAwake();
    }

    public Vector3 centeredPosition;

    public void RecalculateCenterPosition()
    {
        if (CenterPointTransform != null)
            centeredPosition = CenterPointTransform.position;
        else
            centeredPosition = selfTransform.GetCentroid();
    }

    protected virtual void CustomAwake()
    {

    }

    void Start()
    {
        
    }

    /// <summary>
    /// Overrides must call base to keep CheckSilenceEffect subscribed to GetBuffEvent while the
    /// object is enabled.
    /// </summary>
    protected virtual void OnEnable()
    {
        GetBuffEvent += CheckSilenceEffect;
    }

    protected virtual void OnDisable()
    {
        GetBuffEvent -= CheckSilenceEffect;
    }

    protected virtual void OnDestroy()
    {
        AllObjectsList.Remove(this);
    }

    public virtual ObjectData ReturnObjectData()
    {
        return null;
    }

    public virtual Modifier AddEffect(string id, float chance = 100, int amount = -1)
    {
        // chance is a percentage; with chance 30, any roll above 30 returns null, and with the
        // default 100 the roll can never exceed it.
        if (UnityEngine.Random.Range(0f, 100f) > chance)
        {
            return null;
        }

        Modifier buff = null;

        if (gameObject == null)
            return null;

        // The component is looked up by type name. A merging buff adds steps to the existing
        // instance. A non-merging, non-singleton buff gets a second instance. A non-merging
        // singleton is returned unchanged.
        if (gameObject.GetComponent(id) != null)
        {
            
            buff = gameObject.GetComponent(id) as Modifier;
            if (buff.merge)

            {
                buff.AddMoreSteps(amount);
            }

            else
            {
                if (!buff.isSingleton)
                {
                    buff = gameObject.AddComponent(id) as Modifier;
                    buff.enabled = true;
                    buff.IniTimer(amount);
                }
            }
        }

        else
        {
            buff = gameObject.AddComponent(id) as Modifier;
            buff.enabled = true;
            buff.IniTimer(amount);
        }
        return buff;
    }

    public virtual float TakeRawDamage()
    {
       return 0;
    } 

    public virtual void ATBuffHandler(float val, string buffType, BUFFHANDLER handler)
    {

    }

    public virtual void HPBuffHandler(float val, string buffType, BUFFHANDLER handler)
    {

    }

    public bool AllowSpecialAbilities()
    {
        // This needs an override of ReturnObjectData, because the base version returns null and
        // the property access would throw.
        List<MODIFIERTYPE> _list = ReturnObjectData().EffectStatusList;

        // Stun, Silence or Sleep each block special abilities on their own.
        if (_list.Contains(MODIFIERTYPE.Stun) || _list.Contains(MODIFIERTYPE.Silence) || _list.Contains(MODIFIERTYPE.Sleep))
            return false;

        return true;
    }

    public virtual void RemoveCreature()
    {
        
    }

    public List<System.Type> BehavioursTypeList = new List<Type>();
    public List<DelayDeathEvent> DelayDeathEvents = new List<DelayDeathEvent>();

    public void CheckSilenceEffect()
    {
        // The exact type comparison leaves out subclasses of ObjectMonster; only objects whose
        // runtime type is ObjectMonster are affected.
        if (
            ReturnObjectData().EffectStatusList.Contains(MODIFIERTYPE.Silence) 
            && this.GetType() == typeof(ObjectMonster)
        )
        {
            ObjectDataCreature _data = ReturnObjectData() as ObjectDataCreature;

            
            // Every buff on crit, accuracy and dodge is cleared each time a buff arrives while
            // silence is active.
            _data.VitalParameteres.Params["CRIT"].RemoveAllBuffs();
            _data.VitalParameteres.Params["ACCURACY"].RemoveAllBuffs();
            _data.VitalParameteres.Params["Dodge"].RemoveAllBuffs();
        }
    }

    public void MakeDialogBuble(string id)
    {
        // The bubble is spawned at the origin and then placed by INI at 175 units above the center
        // point. Unlike Awake, this has no fallback when CenterPointTransform is null.
        GameObject _ins = Instantiate(Resources.Load("DialogBlob"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;

        Vector2[] _size = { new Vector2(350, 140) };

        _ins.GetComponent<BlobController>().INI(new string[] { id }, _size, CenterPointTransform.position + new Vector3(0, 175, 0), BLOBPOINTER.down, 10, "efx");

        // The bubble ends itself after 1.5 seconds, so callers need not track or destroy it.
        _ins.GetComponent<BlobController>().EndByTime(1.5f);
    }


    /// <summary>
    /// This works like the one-argument overload, but the caller chooses the offset, the bubble
    /// size and the render layer name and number.
    /// </summary>
    public void MakeDialogBuble(string id, Vector3 offset, Vector2 size, string layerid = "efx", int layernum = 10)
    {
        GameObject _ins = Instantiate(Resources.Load("DialogBlob"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;

        Vector2[] _size = { size };

        _ins.GetComponent<BlobController>().INI(new string[] { id }, _size, CenterPointTransform.position + offset, BLOBPOINTER.down, layernum, layerid);

        _ins.GetComponent<BlobController>().EndByTime(1.5f);
    }
}
