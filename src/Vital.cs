/*
 * Tracks one stat whose current value is rounded and clamped between zero and a cap: the base plus
 * flat buffs plus modifier bonuses, limited to the maximum. Buffs add fixed amounts, while each
 * modifier adds its fraction of the base value, rounded up and bounded to ±9999. Each add or
 * remove updates the running sum first and then shifts CurrentValue, so the clamp sees the new
 * cap.
 */
using System.Collections.Generic;
using UnityEngine;

public class Vital {
	public string VitalID;
	public float _valueBuff = 0;
	public float _valueModifier = 0;
	
	public List<VitalModifier> modifierList = new List<VitalModifier>();
	public List<VitalBuff> buffsList = new List<VitalBuff>();
	public float _valueCurrent; public float _valueBase; public float _maximum;
    public string extraSymbol;
	//properties
	
	public float adjustedBaseValue {
		// Example: base 100, buffs 20, modifiers 10 and maximum 120 give 120, and a negative total
		// gives 0.
		get { return Mathf.Clamp(_valueBase + _valueBuff + _valueModifier, 0, _maximum);}
	}
	
	public float BaseValue {
		get { return _valueBase;}
		set { _valueBase = value;}
	}
	public float CurrentValue {
		get { return _valueCurrent;}
		// Every write, including the += and -= used by buffs and modifiers, passes through this
		// rounding and clamp.
		set { _valueCurrent = Mathf.Clamp(Mathf.Round(value), 0, adjustedBaseValue);}
	}

	public float CurrentValuePointOne {
		get { return (_valueCurrent * 0.01f);}
	}
	//constructor
	public Vital() {
		
	}
	public Vital(string VitalID, float _valueBase, float _maximum,string extraSymbol="") {
		this.VitalID = VitalID;
		this._valueBase = _valueBase; this._maximum = _maximum; this.extraSymbol = extraSymbol;
		// Assigned through the property after _maximum is set, so base 150 with maximum 100 starts
		// at 100.
		this.CurrentValue = _valueBase;
	}
    public Vital(float _valueBase, float _maximum, string extraSymbol = "")
    {
        this._valueBase = _valueBase; this._maximum = _maximum; this.extraSymbol = extraSymbol;
        this.CurrentValue = _valueBase;
    }
	//methods
	#region skill
	public void TryToRemoveBuff(string id) {
		VitalBuff buff = buffsList.Find((VitalBuff _b) => {return _b.id == id;});
		if(buff == null) 
			return;
		
		this.buffsList.Remove(buff);
		this._valueBuff -= buff.val;
		this.CurrentValue -= buff.val;
	}
	public Vital AddSkillComponent(GameObject obj, string id) {
		// Adds the component named by id only when the base value is positive, and returns this so
		// calls can be chained.
		if(_valueBase > 0) obj.AddComponent(id);
		return this;
	}
	#endregion
	
	public float ReturnRevertedValue(float extraPoint = 1) {
		// Mirrors the current value against 100: current 30 with extraPoint 2 gives 200 - 60 =
		// 140.
		float f = (100 * extraPoint);
		return (f - (this.CurrentValue * extraPoint));
	}

	//buff
	public void AddBuff(VitalBuff buff) { 
		this._valueBuff+= buff.val; 
		this.buffsList.Add(buff); 
		this.CurrentValue += buff.val;
	}	
	public void RemoveBuff(string id) { 
        VitalBuff buff = buffsList.Find((VitalBuff item) => { return item.id == id; });
		if (buff == null)
			return;
		this._valueBuff -= buff.val;
		this.buffsList.Remove(buff);
        CurrentValue -= buff.val;
	}
	
	public void RemoveAllBuffs() {
		// Walks backward so that removing an entry never shifts the entries still to visit.
		for (int i = buffsList.Count - 1; i >= 0; i--)
        {
			this._valueBuff -= buffsList[i].val;
            CurrentValue -= buffsList[i].val;
			buffsList.Remove(buffsList[i]);
		}
	}
	public void RemoveAllBuff(string id) {
        // FindAll returns a separate list, so removing from buffsList does not disturb this loop.
        List<VitalBuff> elements = buffsList.FindAll((VitalBuff item) => { return item.id == id; });
		for (int i = 0; i < elements.Count; i++) {
			this._valueBuff -= elements[i].val;
			buffsList.Remove(elements[i]);
            CurrentValue -= elements[i].val;
		}
	}
	public void RemoveBuff(VitalBuff b) { 
		this._valueBuff -= b.val;
        CurrentValue -= b.val;
		this.buffsList.Remove(b);
	}

	//modifier
	public void AddModifier(VitalModifier mod) { 
		// The bonus is the fraction times the base value, rounded up: val 0.15 on base 50 gives
		// ceil(7.5) = 8.
		modifierList.Add(mod); float f = Mathf.Ceil(mod.val * this.BaseValue);
        f = Mathf.Clamp(f, -9999,9999);
        this._valueModifier += f; 
        CurrentValue += f;
	}
	public void RemoveModifier(string id) { 
		VitalModifier mod = modifierList.Find((VitalModifier item) => 
            { return item.id == id; });
		if (mod == null)
			return;
        
		modifierList.Remove(mod);
		// The sum is rebuilt from the remaining modifiers at the current base value instead of
		// subtracting one stored bonus.
		this._valueModifier = 0;
		for (int i = 0; i < modifierList.Count; i++)
        {
			this._valueModifier += Mathf.Clamp(Mathf.Ceil(modifierList[i].val * this.BaseValue), -9999, 9999);
		}
        CurrentValue -= Mathf.Clamp(Mathf.Ceil(mod.val * this.BaseValue), -9999, 9999);
	}
	public void RemoveModifier(VitalModifier mod) {
		modifierList.Remove(mod);
		this._valueModifier = 0;
		for (int i = 0; i < modifierList.Count; i++){
			this._valueModifier += Mathf.Clamp(Mathf.Ceil(modifierList[i].val * this.BaseValue), -9999, 9999);
		}
        CurrentValue -= Mathf.Clamp(Mathf.Ceil(mod.val * this.BaseValue), -9999, 9999);
	}
    #region return
    public float ReturnValueWithGear(VITALTYPE _type)
    {
        // With no current hero, every type yields 0.
        if (DataController.CurrentData.current_hero == null)
        {
            return 0;
        }
        switch (_type)
        {
            case VITALTYPE.AT:
                return this.adjustedBaseValue + DataController.CurrentData.current_hero.ReturnValuesWithItems(VITALTYPE.AT);
            case VITALTYPE.HP:
                // HP also adds the red crystal count from game statistics, and types other than AT
                // and HP yield 0.
                return (adjustedBaseValue + DataController.CurrentData.current_hero.ReturnValuesWithItems(VITALTYPE.HP) + DataController.CurrentData.gameStatistics.data.redCrystals);
            default:
                return 0;
        }
    }
    #endregion
}
