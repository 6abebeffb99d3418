/*
 * Holds the base class for skill components, the data record for each skill, and a helper that
 * attaches skill components by name. Skill supplies overridable hooks and builds its description
 * from a localized string split on '#', coloring the second segment and filling it with values.
 * SkillData instances register themselves in a static table keyed by skill id. Save writes that
 * table as JSON to an ES2 entry for the current save, and Load merges level and lock state back
 * into it, which assumes the SkillData objects built in code already exist.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;
using Newtonsoft.Json;

public class Skill : MonoBehaviour, IDescribable
{


	public bool isDraggable = false;

	public SKILLUSETYPE skillUseType = SKILLUSETYPE.ONCHARGE;

	public SkillData skillData;

	public ObjectCore ParentCreature;

	/// <summary>
	/// The default no-op delegates let callers invoke TargetAction, GlobalAction and PerformSkill
	/// without a null check.
	/// </summary>
	public Action<ObjectCore> TargetAction = ((ObjectCore a) => { return; });

	public Action GlobalAction = (() => { return; });

	public Action<Skill> PerformSkill = ((Skill a) => { return; });
	
	public int maxLevel = 3;

	protected  Dictionary<string,float> ExtraBonusValue = new Dictionary<string, float>();

	public virtual bool CheckItemCanBeUsed(ObjectCore c)
	{
		return true;
	}
	
	public int chargeAmount
	{
		// Falls back to 0 when no HeroBar instance exists.
		get { return (HeroBar.Instance)?HeroBar.Instance.chargeAmount:0;}
	}
	public string GetItemID()
	{
		return String.Empty;
	}
	public string GetSpriteID()
	{
		return String.Empty;
	}

	public virtual string[] ReturnDescriptionPro(HEXCOLORBASE hexColor)
	{

		// The localized text must contain a '#', because only the segment after the first '#' is
		// colored and filled with values, and arr[1] throws IndexOutOfRangeException when that
		// segment is absent.
		string[] arr =  I2.Loc.ScriptLocalization.Get("Skill/"+skillData.skillID+"_description").Split (new Char[] {'#'});		

		
		arr[1] = arr[1].ReturnStringColoredPro(hexColor);
		arr[1] = arr[1].ReturnStringValues(GetValues(),true);

		return arr;
	}

	public virtual string[] ReturnDescription(HEXCOLORBASE hexColor)
	{
		
		string[] arr =  I2.Loc.ScriptLocalization.Get("Skill/"+skillData.skillID+"_description").Split (new Char[] {'#'});
		
		
		arr[1] = arr[1].ReturnStringColored(hexColor);
		arr[1] = arr[1].ReturnStringValues(GetValues(),false);
		
		return arr;
	}

	public virtual string[] iGetDescription(HEXCOLORBASE hexColor)
	{
		
		string[] arr =  I2.Loc.ScriptLocalization.Get("Skill/"+skillData.skillID+"_description").Split (new Char[] {'#'});
		
		
		arr[1] = arr[1].ReturnStringColored(hexColor);
		arr[1] = arr[1].ReturnStringValues(GetValues(),false);
		
		return arr;
	}	

	public virtual string[] GetDescription()
	{

		return null;
	}

	/// <summary>
	/// Works like ReturnDescription but fills values from the caller's dictionary, not from
	/// GetValues, which returns null in this base class.
	/// </summary>
	public virtual string[] GetStandartDescription(HEXCOLORBASE hexColor, Dictionary<string,float> vals)
	{
		
		string[] arr =  I2.Loc.ScriptLocalization.Get("Skill/"+skillData.skillID+"_description").Split (new Char[] {'#'});
		
		
		arr[1] = arr[1].ReturnStringColored(hexColor);
		arr[1] = arr[1].ReturnStringValues(vals,false);
		
		return arr;
	}


	public void GetParentCreature ()
	{
		ParentCreature = GetComponent<ObjectCore> ();
	}

	public virtual float ReturnValue()
	{
		return 0;
	}
	
	public Dictionary<string,float> ReturnBonusVals()
	{
		return ExtraBonusValue;
	}

	public virtual Dictionary<string,float> GetValues()
	{
		return null;
	}
	public virtual Dictionary<string,string> GetMods()
	{
		return null;
	}

	public virtual void UpdateSkillData()
	{
	}
	public virtual void SelectMonster(ObjectCore m)
	{
	}
	protected virtual HeroSpec GetHeroSpec(string id)
	{
		// List.Find returns null when no spec matches.
		return HeroSpec.heroSpecs.Find(_obj=>_obj.heroID==id);
	}
	protected virtual HeroSpec GetHeroSpec(HEROCLASS _class)
	{
		return HeroSpec.heroSpecs.Find(_obj=>_obj.heroclass==_class);
	}
}
public class SkillData
{
	public static Dictionary<string,SkillData> SkillDatas = new Dictionary<string, SkillData>();
	public int unlockLevel;
	public bool isLocked;
	public string skillID;
	public int skillLevel = 1;
	public int maxLevel = 3;
	public SKILLTYPE skillType;
	public ELEMENT elem;

	public Dictionary<string,float> StandartValues;
	public Dictionary<string,float> ChargePoints;
	public Dictionary<string,string> ModTypeLocalization;

	private float chanceToDrop = 0;
	private int skillPrice = 100;
	public SkillData(){
	}
	public SkillData(string skillID,int unlockLevel, int skillPrice,SKILLTYPE skillType,ELEMENT elem,bool isLocked = true)
	{
		this.isLocked = isLocked;
		this.skillID = skillID;
		this.unlockLevel = unlockLevel;
		this.skillPrice = skillPrice;
		this.skillType = skillType;
		this.elem = elem;
		// Registration happens in the constructor, so building two SkillData objects with the same
		// id throws ArgumentException from Dictionary.Add.
		SkillDatas.Add(skillID,this);
	}
	public int GetSkillPrice
	{
		// The price grows linearly with level; for example, a base price of 100 at level 3 gives
		// 300.
		get {return skillPrice*skillLevel;}
	}
	public int GetSkillUnlockLevel
	{
		get {return unlockLevel;}
	}
	public SkillData AddChanceToDrop(float chanceToDrop)
	{
		this.chanceToDrop = chanceToDrop;
		return this;
	}
	public Dictionary<string,float> GetValues()
	{
		return this.StandartValues;
	}
	public SkillData AddStandartValues(Dictionary<string,float> StandartValues)
	{
		this.StandartValues = StandartValues;
		return this;
	}
	public SkillData AddModTypeLocalization (Dictionary<string,string> ModTypeLocalization)
	{
		this.ModTypeLocalization = ModTypeLocalization;
		return this;
	}
	public SkillData AddChargePoints(Dictionary<string,float> ChargePoints)
	{
		this.ChargePoints = ChargePoints;
		return this;
	}
	public float ReturnChanceDrop()
	{
		return this.chanceToDrop;
	}
	public static void Save()
	{
		List<SkillData> sds = SkillDatas.Values.ToList();
		// By default Json.NET writes only public members, so the private chanceToDrop and
		// skillPrice fields are not saved.
		string json = JsonConvert.SerializeObject(sds);
		ES2.Save(json,"saveFile_"+DataController.CurrentData.id+".rw?tag=skills");
	}
	public static void Load()
	{
		string json = string.Empty;

		if (!ES2.Exists ("saveFile_" + DataController.CurrentData.id + ".rw?tag=skills"))
			return;
		
		json = ES2.Load<string> ("saveFile_" + DataController.CurrentData.id + ".rw?tag=skills");

		List<SkillData> dser = JsonConvert.DeserializeObject<List<SkillData>>(json);
		for (int i = 0; i < dser.Count;i++)
		{
			string id = dser[i].skillID;
			// Existing entries keep their prices and values from code, and only skillLevel and
			// isLocked come from the save. Unknown ids are added as deserialized, and a later
			// constructor call with that id would then throw on Add.
			if (SkillDatas.ContainsKey(id))
			{
				SkillDatas[id].skillLevel = dser[i].skillLevel;
				SkillDatas[id].isLocked = dser[i].isLocked;
			}else
			{
				SkillDatas.Add(id,dser[i]);
			}
		}
	
	}
}

public class SkillHandler : MonoBehaviour {

	public List<string> SkillIDs;

	public void ManualINI(List<string> SkillIDs)
	{
		for (int i = 0; i < SkillIDs.Count;i++)
		{
			// The loop reads the parameter, which hides the SkillIDs field, so the field stays
			// unchanged; each id is added as a component by its type name.
			gameObject.AddComponent (SkillIDs[i]);
		}
	}
	void Awake () {
		
	}

}
