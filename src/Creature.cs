/*
 * Holds a creature's shared combat logic. Its stats are vitals in CreatureValues.Params, looked up
 * by string id. The miss, critical, block, dodge, reflect and elemental-protection checks roll
 * against those vitals and show localized floating text through Controller. Effects are components
 * added to the same GameObject by type name. The empty virtual methods are hooks for subclasses.
 * Callbacks and static events start as no-op delegates, so they can be invoked without null
 * checks.
 */
using UnityEngine;
using System.Collections.Generic;
using I2.Loc;
using System;

public class Creature : MonoBehaviour, Idamagable {

	public CREATURETYPE creatureType;
	[SerializeField]
		protected	string[] predefinedEffects;
	public Transform ModifiersPlatform;
	public List<Modifier> creatureEffects = new List<Modifier>();
	public CreatureCallback<Creature>   OpenEvent                         = delegate(Creature a) {};
	public CreatureCallback<Creature>   OpenEventRendered                 = delegate(Creature a) {};
	public CreatureCallback<Creature>   CreatureClickedEvent              = delegate(Creature a) {};

	public ELEMENT element;
    [SerializeField]
    protected List<string> traitsIds = new List<string>();
    [SerializeField]
    protected List<string> RandomTraitsIds = new List<string>();
	public List<Func<bool>> CreatureEncounterActions = new List<Func<bool>>();

    public int defaultBarOrderLayer = 400;
	public PhysParameteresData CreatureValues;
	/// <summary>
	/// Static events are shared by every Creature, so a handler added here hears all creatures, not
	/// just one.
	/// </summary>
	public static CreatureCallback<Creature> CreatureDeadEvent            = delegate(Creature a) {};
	public static CreatureCallback<Creature> CreatureAttackEvent          = delegate(Creature a) {};
	public static CreatureCallback<Creature> CreatureCreatEvent           = delegate(Creature a) {};
	public CreatureCallback<Creature>   AttackTargetEvents                = delegate(Creature a) {};
    public CreatureCallback<Creature, float> OnGetDamageEvents = delegate (Creature a, float b) { };
	public CreatureCallback<Creature>   sendProjecticles                  = delegate(Creature a) {};
	public CreatureCallback<Creature>   AttackedCreatureEvent             = delegate(Creature a) {};

    /// <summary>
    /// Combines a base damage and a modifier; the default multiplies them, so 10 and 1.5 give 15.
    /// </summary>
    public Func<float, float, float>    AttackDamageValueFunc             = delegate(float val, float mod) { return val*mod;};

	public List<string>                 CreatureStates = new List<string>();

	/// <summary>
	/// Looks the effect up by component type name and returns null when this GameObject has none.
	/// </summary>
	public	Modifier	GetEffect(string id)
	{
		if(GetComponent(id) != null)
		{
			return GetComponent(id) as Modifier;
		}

		return null;
	}

	/// <summary>
	/// chance is a percent. A float roll from 0 to 100 above it cancels, so 100 always applies and
	/// 30 applies about three times in ten. An existing effect gets amount more steps only when it
	/// merges; otherwise it is returned unchanged. A new one is added as the component named id and
	/// started with IniTimer(amount).
	/// </summary>
	public	Modifier	AddEffect(string id, float chance = 100f, int amount = -1)
	{

		if(UnityEngine.Random.Range(0f, 100f) > chance)
		{
			return null;
		}

		Modifier mod = gameObject.GetComponent(id) as Modifier;

		if(GetComponent(id) != null)
		{
			if(mod.merge)
				mod.AddMoreSteps(amount);
		}
		else
		{
			mod = gameObject.AddComponent(id) as Modifier;
			mod.IniTimer(amount);
		}
		return mod;
	}

	/// <summary>
	/// Same as AddEffect, without the chance roll and without returning the effect.
	/// </summary>
	public	void	AddEffectRaw(string id, int amount = -1)
	{
		

		Modifier mod = gameObject.GetComponent(id) as Modifier;

		if(GetComponent(id) != null)
		{
			if(mod.merge)
				mod.AddMoreSteps(amount);
		}
		else
		{
			mod = gameObject.AddComponent(id) as Modifier;
			mod.IniTimer(amount);
		}

	}

	/// <summary>
	/// Checks the trait list in CreatureValues, not the traitsIds field that GetTraitsInfo returns.
	/// </summary>
	public bool CheckTraitExistance(string id)
    {
        if (CreatureValues.traitsIds.Find(bj => bj == id) != null)
            return true;
        else
            return false;
    }
	
	public virtual void GetDamagedI()
	{
		
	}

	public virtual void AttackAction()
	{
		
	}

	public virtual void GetInfo()
	{
		
	}

	public virtual void GetDamaged(float value, bool isCritical, ELEMENT elem, DAMAGECLASS dmgClass, bool isPure = false, string DamageOrigin = "killedbyNone")
	{
		
	}

	public virtual void SetDrawLayer(DrawLayerArgs args)
	{
	}
	
	public virtual void SetLayerMask(string id)
	{
	}


	/// <summary>
	/// Reads one of three fields of the named vital; any other vitalValue gives 0. isPointed turns
	/// a percent into a fraction, so 35 becomes 0.35.
	/// </summary>
	public virtual float ReturnSpecialValue(string id, VITALVALUETYPE vitalValue, bool isPointed = false)
	{
		float returnValue = 0f;

		switch(vitalValue)
		{
		case VITALVALUETYPE.adjustedBaseValue:
			returnValue = CreatureValues.Params[id].adjustedBaseValue;
			break;
		case VITALVALUETYPE.baseValue:
			returnValue = CreatureValues.Params[id].BaseValue;
			break;
		case VITALVALUETYPE.currentValue:
			returnValue = CreatureValues.Params[id].CurrentValue;
			break;
		}

		if(isPointed)
			returnValue *= 0.01f;
		return returnValue;
	}

	/// <summary>
	/// Adds val to the field rather than assigning it. adjustedBaseValue has no case, so that
	/// request changes nothing.
	/// </summary>
	public void SetSpecialValue(string id, VITALVALUETYPE vitalValue, float val)
	{
		switch(vitalValue)
		{
		case VITALVALUETYPE.baseValue:
			CreatureValues.Params[id].BaseValue += val;
			break;
		case VITALVALUETYPE.currentValue:
			CreatureValues.Params[id].CurrentValue += val;
			break;
		}
	}
	/// <summary>
	/// Logs the missing id and returns null. The checks below read CurrentValue straight from the
	/// result, so the vitals they name must exist.
	/// </summary>
	public virtual Vital	ReturnVital(string id)
	{
		if(CreatureValues.Params.ContainsKey(id))
		{
			Vital k = CreatureValues.Params[id];
			return k;
		}
		else
		{
			Debug.Log((id));
			return null;
		}
	}

	public virtual void PerformAttack(Creature target)
	{
		
	}

    public List<string> GetTraitsInfo()
    {
        return this.traitsIds;
    }

	/// <summary>
	/// Rolls a whole number from 0 to 99 and misses when it exceeds ACCURACY. With 90, rolls 91 to
	/// 99 miss, nine in a hundred. The text appears over c when given, else over this creature, and
	/// one of three swing sounds plays.
	/// </summary>
	public	bool	CheckMiss(Creature c)
	{
		float miss = UnityEngine.Random.Range(0,100);

		if(miss > ReturnVital("ACCURACY").CurrentValue)
		{
			if(c != null)
			Controller.Instance.ViewEvent.Invoke(CONTROLLERSTATE.ShowText, new ShowTextArgs(ScriptLocalization.Get("Effects/eff_miss"), c.transform.position-new Vector3(0f,40f,10f), TEXTCOLORTYPE.silver, "EffectText", gameObject));
			else
			Controller.Instance.ViewEvent.Invoke(CONTROLLERSTATE.ShowText, new ShowTextArgs(ScriptLocalization.Get("Effects/eff_miss"), transform.position-new Vector3(0f,40f,10f), TEXTCOLORTYPE.silver, "EffectText", gameObject));
			string[] missSoundArray = new string[] {"swing","swing2","swing3"};
			int sndid = UnityEngine.Random.Range(0, 3);
			SoundManager.PlaySFX(missSoundArray[sndid]);
			return true;
		}

		return false;
	}

	/// <summary>
	/// Adds the target's EXTRACRITCHANCE to CRIT and compares the sum with a whole roll from 0 to
	/// 100. A total of 25 crits on 26 of 101 rolls, and 100 or more always crits. c must not be
	/// null.
	/// </summary>
	public	bool	CheckCritical(Creature c)
	{
        
		if(CreatureValues.Params["CRIT"].CurrentValue + c.ReturnVital("EXTRACRITCHANCE").CurrentValue >= UnityEngine.Random.Range (0,101))
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Same roll, using CRIT alone.
	/// </summary>
	public	bool	CheckCritical()
	{
		if(CreatureValues.Params["CRIT"].CurrentValue >= UnityEngine.Random.Range (0,101))
		{
			return true;
		}

		return false;
	}



	public virtual void Flee()
	{
		
	}

	/// <summary>
	/// Ranged and critical hits are never blocked. Block is a percent: 30 blocks when Random.value
	/// is at most 0.3.
	/// </summary>
	protected bool CheckBlock(DAMAGECLASS damageClass, bool isCritical)
    {

		if(damageClass == DAMAGECLASS.ranged || isCritical)
		{
			return false;
		}

                if (UnityEngine.Random.value <= ReturnVital("Block").CurrentValue * 0.01f)
                {
                    Controller.Instance.ViewEvent.Invoke(CONTROLLERSTATE.ShowText, new ShowTextArgs(ScriptLocalization.Get("Effects/eff_blocked"), this.transform.position + new Vector3(0, 40, 0), TEXTCOLORTYPE.silverBlue, "EffectText", gameObject));
			return true;
		}
			return false;
	}

	/// <summary>
	/// Melee hits are never reflected; other classes reflect with MissleReflect as a percent
	/// chance, as in CheckBlock.
	/// </summary>
	protected bool CheckMissleReflect(DAMAGECLASS damageClass)
	{

		if(damageClass == DAMAGECLASS.melee)
		{
			return false;
		}

		if(UnityEngine.Random.value <= ReturnVital("MissleReflect").CurrentValue * 0.01f)
		{
			Controller.Instance.ViewEvent.Invoke(CONTROLLERSTATE.ShowText, new ShowTextArgs(ScriptLocalization.Get("Effects/eff_reflect"), this.transform.position + new Vector3(0, 40, 0), TEXTCOLORTYPE.silverBlue, "EffectText", gameObject));
			return true;
		}

		return false;
	}

	/// <summary>
	/// Same rule as CheckBlock, using the Dodge vital: ranged and critical hits can't be dodged.
	/// </summary>
	protected bool CheckDodge(DAMAGECLASS damageClass, bool isCritical)
	{
		if(damageClass == DAMAGECLASS.ranged || isCritical)
		{
			return false;
		}

			if (UnityEngine.Random.value <= ReturnVital("Dodge").CurrentValue * 0.01f)
            {
                Controller.Instance.ViewEvent.Invoke(CONTROLLERSTATE.ShowText, new ShowTextArgs(ScriptLocalization.Get("Effects/eff_dodged"), this.transform.position + new Vector3(0, 40, 0), TEXTCOLORTYPE.silverBlue, "EffectText", gameObject));
			return true;
		}

		return false;
	}


	/// <summary>
	/// Takes the first effect in creatureEffects that protects against element; elements without a
	/// case find none. A found effect shows its text, runs its action with null, and the hit counts
	/// as resisted.
	/// </summary>
	protected bool CheckResistances(ELEMENT element)
	{

		Modifier mod = null;


				switch(element)
				{
				case ELEMENT.fire:
					mod = creatureEffects.Find(_eff => _eff.modifierType == MODIFIERTYPE.FireProtection);
					break;
				case ELEMENT.ice:
					mod = creatureEffects.Find(_eff => _eff.modifierType == MODIFIERTYPE.IceProtection);
					break;
				case ELEMENT.shock:
					mod = creatureEffects.Find(_eff => _eff.modifierType == MODIFIERTYPE.ShockProtection);
					break;
				case ELEMENT.venom:
					mod = creatureEffects.Find(_eff => _eff.modifierType == MODIFIERTYPE.PoisonProtection);
					break;
				case ELEMENT.phys:
					mod = creatureEffects.Find(_eff => _eff.modifierType == MODIFIERTYPE.PhysProtection);
					break;
				}
		
		if(mod != null)
		{
			mod.SendTextNotification(mod.modifierEffectText);
			mod.ModifierAction(null);
			return true;
		}
		return false;
	}

        /// <summary>
        /// Base creatures get no armor reduction; subclasses override this.
        /// </summary>
        protected virtual float CalculateArmorReduction(ELEMENT elem, float _value)
        {
            return 0f;
        }

      /// <summary>
      /// Scales by the element's damage-mod vital and rounds up: 10 with 1.25 gives 12.5, then 13.
      /// Elements without a case keep a factor of 1 but are still rounded up.
      /// </summary>
      protected float CalculateExtraElementValues(ELEMENT elem, float _value)
      {

        
            float mod = 1f;
            switch (elem)
            {
                case ELEMENT.fire:
                    mod = ReturnVital("FireElementDamageMod").CurrentValue;
                    break;
                case ELEMENT.ice:
                    mod = ReturnVital("IceElementDamageMod").CurrentValue;
                    break;
                case ELEMENT.shock:
                    mod = ReturnVital("ShockElementDamageMod").CurrentValue;
                    break;
                case ELEMENT.venom:
                    mod = ReturnVital("PoisonElementDamageMod").CurrentValue;
                    break;
                case ELEMENT.phys:
                    mod = ReturnVital("PhysicalElementDamageMod").CurrentValue;
                    break;
            }
            _value *= mod;
            _value = Mathf.Ceil(_value);
            return _value;
      }
}
