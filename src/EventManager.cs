/*
 * Scene-wide singleton MonoBehaviour that hosts coroutines for other classes. It also holds a
 * layer-change event and three damage formulas. Item and hero damage scale a base value by the
 * target's element multiplier and round up. Hero damage then applies the target's percentage
 * resist. Element bonus damage scales by the attacker's bonuses for the target's element and
 * trait.
 */
using UnityEngine;
using System;
using I2.Loc;

public class EventManager : MonoBehaviour
{
    private static EventManager _instance;
    public static EventManager Instance
    {
        get
        {
            // Lazily creates a GameObject carrying the component on first use, so callers never
            // see null.
            if (_instance == null)
            {
                var em = new GameObject("EventManager");
                _instance = em.AddComponent<EventManager>();
            }
            return _instance;
        }
        
        set
        {
            _instance = value;
        }
    }

    /// <summary>
    /// Starts as an empty delegate, so invoking it with no subscribers does not throw.
    /// </summary>
    public Action<EventArgs> ChangeLayerEvent = delegate (EventArgs args) { };

    private void OnDestroy()
    {
        // Clearing the reference lets the next Instance access build a fresh manager.
        _instance = null;
    }

    private void Awake()
    {
    }

	public float calculateDamageByItem(float dmg, ELEMENT elem, PhysParameteresData c) {
		float el_mod = 1f;
		float finalDmg = dmg;

		// Any element not listed leaves el_mod at 1. For example, 10 fire damage against a fire
		// mod of 1.5 gives Ceil(15) = 15.
		switch (elem) {
		case ELEMENT.fire:
			el_mod = c.ReturnVital ("FireElementDamageMod").CurrentValue;
			break;
		case ELEMENT.ice:
			el_mod = c.ReturnVital ("IceElementDamageMod").CurrentValue;
			break;
		case ELEMENT.shock:
			el_mod = c.ReturnVital ("ShockElementDamageMod").CurrentValue;
			break;
		case ELEMENT.venom:
			el_mod = c.ReturnVital ("PoisonElementDamageMod").CurrentValue;
			break;

		case ELEMENT.phys:
			el_mod = c.ReturnVital ("PhysicalElementDamageMod").CurrentValue;
			break;
		}

		finalDmg *= el_mod;
		finalDmg = Mathf.Ceil (finalDmg);
		return finalDmg;

	}

	/// <summary>
	/// The result starts from dmg before the element modifier.
	/// </summary>
	public float calculateDamageByHero(float dmg, ELEMENT elem, PhysParameteresData c) {
		float el_mod = 1f;
		float finalDmg = dmg;

		if (c != null) {
			
			switch (elem) {
			case ELEMENT.fire:
				el_mod = c.ReturnVital ("FireElementDamageMod").CurrentValue;
				break;
			case ELEMENT.ice:
				el_mod = c.ReturnVital ("IceElementDamageMod").CurrentValue;
				break;
			case ELEMENT.shock:
				el_mod = c.ReturnVital ("ShockElementDamageMod").CurrentValue;
				break;
			case ELEMENT.venom:
				el_mod = c.ReturnVital ("PoisonElementDamageMod").CurrentValue;
				break;

			case ELEMENT.phys:
				el_mod = c.ReturnVital ("PhysicalElementDamageMod").CurrentValue;
				break;
			}
		}

		finalDmg *= el_mod;

		finalDmg = Mathf.Ceil (finalDmg);

		if (c != null) {

			// <---- resist spoting
			var DamType = DataController.CurrentData.current_hero.damagetype;
			// The hero's damage type picks physical or magic resist, read as a percentage.
			float res_val = DamType == DAMAGETYPE.PHYSICAL ? c.ReturnVital ("PHYSRESIST").CurrentValue : c.ReturnVital ("MAGICRESIST").CurrentValue;
			float usefulRes = 1 - (res_val * 0.01f);
			// Continuing 15 damage against a resist of 20: 15 × 0.8 = 12. The result is rounded
			// and kept between 1 and 9999.
			float finalDam = Mathf.Clamp (Mathf.Round (finalDmg * usefulRes), 1, 9999);
			return finalDam;
		} else {
			// With no target data the result is dmg rounded up.
			return finalDmg;
		}

	}

	public float calculateElementBonusDamage (PhysParameteresData against, Creature from, float dmgVal) {
		float finalDmg = dmgVal;
		float el_mod = 1f;

		// With no target the physical bonus applies.
		ELEMENT elem = ELEMENT.phys;

		if (against != null) {
			elem = against.element;
		}
		// Bonuses add to a base multiplier of 1.
		switch(elem) {
		case ELEMENT.phys:
			el_mod += from.CreatureValues.Params["PhysicalElementDamageBonus"].CurrentValuePointOne;
			break;
		case ELEMENT.fire:
			el_mod += from.CreatureValues.Params["FireElementDamageBonus"].CurrentValuePointOne;
			break;
		case ELEMENT.ice:
			el_mod += from.CreatureValues.Params["IceElementDamageBonus"].CurrentValuePointOne;
			break;
		case ELEMENT.shock:
			el_mod += from.CreatureValues.Params["ShockElementDamageBonus"].CurrentValuePointOne;
			break;
		case ELEMENT.venom:
			el_mod += from.CreatureValues.Params["PoisonElementDamageBonus"].CurrentValuePointOne;
			break;
		}

		if (against != null) {
			// Only the first matching trait counts, checked as Undead, then Greenskin, then
			// Sandskin.
			if (against.CheckTraitExistance("Undead")) { el_mod += from.CreatureValues.Params["UndeadDamageBonus"].CurrentValuePointOne; }
			else if (against.CheckTraitExistance("Greenskin")) { el_mod += from.CreatureValues.Params["GreenskinDamageBonus"].CurrentValuePointOne; }
			else if (against.CheckTraitExistance("Sandskin")) { el_mod += from.CreatureValues.Params["SandskinDamageBonus"].CurrentValuePointOne; }
		}

			

		// For example, 10 damage with total bonuses of 0.25 gives Ceil(12.5) = 13, clamped to 1
		// through 9999.
		finalDmg = Mathf.Clamp(Mathf.Ceil(dmgVal * el_mod), 1,9999);
		return finalDmg;
	}

    public void ThrowMessage(string message, UnityEngine.Object obj)
    {
        Debug.Log(message, obj);
    }

	public void GlobalBurnSpells() {
	}
    
}
