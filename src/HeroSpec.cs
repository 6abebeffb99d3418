/*
 * Defines hero templates and their upgradeable skill slots. Each HeroSpec built through its main
 * constructor joins the static heroSpecs list and is configured by chained Add calls that set
 * vitals, skills, start items, sounds and effects. Item and mansion bonuses are summed on demand
 * over the base vitals. Save writes the whole list as JSON. Load maps saved entries back by list
 * position, copying progress, items, vitals and slot upgrades onto the registered templates.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

using DungelotDataClassLibrary;

/// <summary>
/// One purchasable upgrade tied to a vital id of the current hero. Only the public fields are
/// restored from saves.
/// </summary>
public class HeroSkillSlot
{
	public string id;
	public int numberID;
	public int currentUpgrade;
	public float currentValue;
	public int price;
    public string extraDigit;

	int maxUpgrade;
	float upgradeValue;
	string picID;
	string locID;
	int unlockLevel;
    /// <summary>
    /// Price step per upgrade, one tenth of the base price rounded up: price 25 gives ceil(2.5) =
    /// 3.
    /// </summary>
    public int priceAdding;

	public HeroSkillSlot(string id, int numberID, int maxUpgrade, float startValue, float upgradeValue, string picID, int unlockLevel, int price, string locID, string extraDigit = "")
	{
		this.id = id;
		this.numberID = numberID;
		this.maxUpgrade = maxUpgrade;
		this.upgradeValue = upgradeValue;
		this.picID = picID;
		this.unlockLevel = unlockLevel;
		this.price = price;
		this.locID = locID;
		currentValue = startValue;
        priceAdding = Mathf.CeilToInt(price * 0.1f);

        this.extraDigit = extraDigit;
	}

	/// <summary>
	/// Only counts the upgrade; no value changes. Neither level-up method checks maxUpgrade, so
	/// callers compare against ReturnMaxUpgrade.
	/// </summary>
	public void PerformLevelUpSkill()
	{
		
			currentUpgrade++;
		
	}

	/// <summary>
	/// Raises both the slot's value and the current hero's base vital for this id. The hero's hVals
	/// must already contain id.
	/// </summary>
	public void PerformLevelUpAttribute()
	{
		
			currentUpgrade++;

			currentValue += upgradeValue;

			DataController.CurrentData.current_hero.hVals [id]._valueBase += upgradeValue;
		
	}

	/// <summary>
	/// Linear pricing: with price 25, step 3 and two upgrades done, the result is 25 + 3 * 2 = 31.
	/// </summary>
	public int ReturnCalculatedPrice()
	{
		return price + (priceAdding) * currentUpgrade;
	}

	public int ReturnUnlockLevel()
	{
		return unlockLevel;

	}

	public string ReturnPicId()
	{
		return picID;
	}

	public string ReturnLocID()
	{
		return locID;
	}


	/// <summary>
	/// Preview of the hero's base vital after one more upgrade, without applying it.
	/// </summary>
	public float ReturnNewValue()
	{
		return DataController.CurrentData.current_hero.hVals [id].BaseValue + upgradeValue;
	}

	public float ReturnUpgradeValue()
	{
		return upgradeValue;
	}

	public int ReturnMaxUpgrade()
	{
		return maxUpgrade;
	}


	/// <summary>
	/// Copies only saved progress. Limits, step, picture, text id and unlock level keep their
	/// constructor values, and the price step is recomputed from the loaded price.
	/// </summary>
	public void LoadPublicData(HeroSkillSlot loadedSkill)
	{
		id = loadedSkill.id;
		numberID = loadedSkill.numberID;
		currentUpgrade = loadedSkill.currentUpgrade;
		currentValue = loadedSkill.currentValue;
		price = loadedSkill.price;
        priceAdding = Mathf.CeilToInt(price * 0.1f);

	}

	
}

/// <summary>
/// Hero template plus persistent progress.
/// </summary>
public class HeroSpec
{

	public Dictionary<MORALE, float> MoraleValues = new Dictionary<MORALE, float> ();

	public HEROCLASS heroclass;
	public DAMAGETYPE damagetype;
	HEROCASTTYPE herocastType;
	public bool isAvailableToPlay;

	public int heroOrder;

	/// <summary>
	/// Blessing lists are saved and restored whole by Load.
	/// </summary>
	public List<float> HPBLESSING = new List<float> ();
	public List<float> ATBLESSING = new List<float> ();

	string[] skillIds;

	/// <summary>
	/// This constructor does not register in heroSpecs, so instances created by JSON
	/// deserialization in Load stay out of the shared list.
	/// </summary>
	public HeroSpec()
	{
	}

	/// <summary>
	/// Registers the hero immediately, so registration order defines the positions Load relies on.
	/// </summary>
	public HeroSpec(string heroID, string loadResourceID, int level, int heroOrder, bool isAvailableOnStart = false)
	{
		this.heroOrder = heroOrder;
		this.heroID = heroID;
		this.HeroLevel = level;
		this.loadResourceID = loadResourceID;
		this.isAvailableToPlay = isAvailableOnStart;

		heroSpecs.Add (this);

		MoraleValues.Add (MORALE.weak, 0.1f);
		MoraleValues.Add (MORALE.poor, 0.2f);
		MoraleValues.Add (MORALE.normal, 0f);
		MoraleValues.Add (MORALE.great, 0.2f);
		MoraleValues.Add (MORALE.good, 0.1f);
	}

	public static List<HeroSpec> heroSpecs = new List<HeroSpec>();

	public string heroID;
	public string loadResourceID;

	public int blessingsGot;

	public int HeroLevel = 1;

	/// <summary>
	/// Grows by 2 per level: at level 3 the price is the truncated base plus 6.
	/// </summary>
	public int LevelUpPrice
	{
		get
		{
			return (int)(GlobalController.BASE_LEVELUP_PRICE) + (HeroLevel * 2);
		}
	}

	/// <summary>
	/// Vitals keyed by VITALTYPE names, filled by AddVitals and AddVitalSpec.
	/// </summary>
	public Dictionary<string, Vital> hVals = new Dictionary<string, Vital> ();

	/// <summary>
	/// Needs AddSkills to have set skillIds. Ids without a SkillData entry are skipped, so the
	/// result can be shorter than the id array.
	/// </summary>
	public List<SkillData> ReturnSkills()
	{
		List<SkillData> result = new List<SkillData> ();

		for (int i = 0; i < skillIds.Length; i++) {
			if (SkillData.SkillDatas.ContainsKey (skillIds [i])) {
				result.Add (SkillData.SkillDatas[skillIds[i]]);
			}
		}
			
		return result;
	}

	public string[] ReturnSkillIds()
	{
		return skillIds;
	}

	public HEROCASTTYPE ReturnCastType()
	{
		return herocastType;
	}

	/// <summary>
	/// Sums the bonus for one vital across the hero's items and all owned mansion items, looking
	/// values up by the enum name. An item lacking the key contributes 0.
	/// </summary>
	public float ReturnValuesWithItems(VITALTYPE vitalID)
	{
		float value = 0;

		var currentItems = heroCurrentItemsList.FindAll(it=> it != null && (it.ReturnIfHaveVital(vitalID)));


		if(currentItems != null)
		for (int i = 0; i < currentItems.Count; i++)
		{
			if(currentItems[i] != null)
			{
				float val = 0;

				currentItems[i].ValuesWithKey.TryGetValue(vitalID.ToString(), out val);

				value += val;

			}
		}

		var mansionItems = MansionItem.MansionItemsDict.Values.ToList().FindAll(it=> it != null && it.MansionItemStatus == MANSIONITEMSTATUS.alreadyHave && it.ReturnIfHaveVital(vitalID));

		if(mansionItems != null)
		for (int i = 0; i < mansionItems.Count; i++)
		{
			if(mansionItems[i] != null)
			{
				float val = 0;

				mansionItems[i].ValuesWithKey.TryGetValue(vitalID.ToString(), out val);

				value += val;

			}
		}

		return value;
	}

	public Dictionary<string, string> UniqueItemsIDs = new Dictionary<string,string>();

    [SerializeField]
    public List<HeroSkillSlot> SkillTrayValues = new List<HeroSkillSlot>();

	public HeroSpec AddSpecificItems (Dictionary<string, string> items)
	{
		UniqueItemsIDs = items;

		return this;
	}


	/// <summary>
	/// Quote sound ids grouped by quote type, filled by AddSounds.
	/// </summary>
	Dictionary<string, List<string>> QuoteSounds = new Dictionary<string,List<string>>();

	/// <summary>
	/// Returns null for a quote type with no registered sounds.
	/// </summary>
	public string GetRandomQuoteID(string quoteTypeID)
	{
		if (QuoteSounds.ContainsKey (quoteTypeID)) {
			return QuoteSounds [quoteTypeID].GetRandomFromList2 ();
		} else {
			return null;
		}
	}


	public Dictionary<string,string> EffectsIds = new Dictionary<string, string>();


	/// <summary>
	/// Keyed by name, so adding the same name twice throws.
	/// </summary>
	public HeroSpec AddCastEffect(string castEffectType, string name)
	{
		EffectsIds.Add (name, castEffectType);

		return this;
	}

	public HeroSpec AddDamageType(DAMAGETYPE dmgType)
	{
		this.damagetype = dmgType;

		return this;
	}

	/// <summary>
	/// A repeated id appends the new quotes to the existing list instead of replacing it.
	/// </summary>
	public HeroSpec AddSounds(string id, List<string> Quotes)
	{
		if (QuoteSounds.ContainsKey (id) == false) {
			QuoteSounds.Add (id, Quotes);
		} else {
			QuoteSounds [id].AddRange (Quotes);
		}

		return this;
	}

	public HeroSpec AddSkillTrayItem(string id, int numberID, int maxUpgrade, float startValue, float upgradeValue, string picID, int unlockLevel, int price, string locID, string extraDigit = "")
	{
		SkillTrayValues.Add (new HeroSkillSlot (id, numberID, maxUpgrade, startValue, upgradeValue, picID, unlockLevel, price, locID, extraDigit));

		return this;
	}


	/// <summary>
	/// Item instances kept parallel to HeroItemIds; the ids are what gets saved and rebuilt.
	/// </summary>
	List<ItemData> heroCurrentItemsList = new List<ItemData>();

	public List<ItemData> GetHeroItemsList()
	{
		return heroCurrentItemsList;
	}

	/// <summary>
	/// Removes the instance and the first matching id from the id list.
	/// </summary>
	public void RemoveItemFromList(ItemData data)
	{
		heroCurrentItemsList.Remove(data);

		HeroItemIds.Remove (data.id);
	}

	/// <summary>
	/// Each call creates a new item instance through GlobalController and records its id.
	/// </summary>
	public void AddItem(string id)
	{
		heroCurrentItemsList.Add (GlobalController.Instance.ReturnNewItem(id));

		HeroItemIds.Add (id);
	}

	public List<string> HeroItemIds= new List<string>();

	/// <summary>
	/// Replaces the current loadout with a weapon and an armor item.
	/// </summary>
	public HeroSpec AddStartItems(string weaponsID, string armorID, string artifactID)
	{
		heroCurrentItemsList.Clear ();

		HeroItemIds.Clear ();

		heroCurrentItemsList.Add (GlobalController.Instance.ReturnNewItem(weaponsID));
		heroCurrentItemsList.Add (GlobalController.Instance.ReturnNewItem(armorID));

		HeroItemIds.Add (weaponsID);
		HeroItemIds.Add (armorID);

		return this;
	}

	public HeroSpec AddSkills(string[] skills, HEROCLASS heroclass, HEROCASTTYPE heroCastType)
	{
		this.heroclass = heroclass;

		this.herocastType = heroCastType;

		skillIds = skills;

		return this;
	}

	/// <summary>
	/// Builds the full vital table in one call; a second call throws because the keys already
	/// exist.
	/// </summary>
	public HeroSpec AddVitals(float baseHP_mod, float baseAT_mod, float baseSH, float baseCrit, 
		float baseMagicResist, float baseDurabilityArmor)
	{
		hVals.Add (VITALTYPE.HP.ToString (), new Vital (baseHP_mod, 9999f));
		hVals.Add (VITALTYPE.AT.ToString (), new Vital (baseAT_mod, 365f));
		hVals.Add (VITALTYPE.SH.ToString (), new Vital (baseSH, 999f));
		hVals.Add (VITALTYPE.CRIT.ToString (), new Vital(baseCrit, 75f));
		hVals.Add (VITALTYPE.MAGICRESIST.ToString (), new Vital(baseMagicResist, 90f));
		hVals.Add (VITALTYPE.DURABILITY.ToString (), new Vital(baseDurabilityArmor, 90f));
		hVals.Add (VITALTYPE.CRITRATE.ToString(), new Vital(2f, 5f));
		hVals.Add(VITALTYPE.HPTAVERNRESTORE.ToString(), new Vital(5f, 5f));
		hVals.Add(VITALTYPE.ACCURACY.ToString(), new Vital(100f, 100f));

		hVals.Add(VITALTYPE.EXTRACRITCHANCE.ToString(), new Vital(0f, 100f));
		hVals.Add(VITALTYPE.BASH.ToString(), new Vital(0f, 100f));
		hVals.Add(VITALTYPE.DivineIntervention.ToString(), new Vital(0f, 100f));
		hVals.Add(VITALTYPE.Wisdom.ToString(), new Vital(999f, 100f));
		hVals.Add(VITALTYPE.FireDamageExpert.ToString(), new Vital(0f, 1000f));
		hVals.Add(VITALTYPE.Preemptive.ToString(), new Vital(0f, 100f));
		hVals.Add(VITALTYPE.Dodge.ToString(), new Vital(0f, 100f));
		hVals.Add(VITALTYPE.MissleReflect.ToString(), new Vital(0f, 100f));
		hVals.Add(VITALTYPE.Block.ToString(), new Vital(0f, 100f));
		hVals.Add(VITALTYPE.Counterblow.ToString(), new Vital(0f, 100f));
		hVals.Add(VITALTYPE.PassiveDamage.ToString(), new Vital(0f, 100f));
		hVals.Add(VITALTYPE.PhysDamageBonus.ToString(), new Vital(0f, 100f));
		hVals.Add(VITALTYPE.MagicDamageBonus.ToString(), new Vital(0f, 100f));
		hVals.Add(VITALTYPE.UndeadDamageBonus.ToString(), new Vital(0f, 1000f));
		hVals.Add(VITALTYPE.GreenskinDamageBonus.ToString(), new Vital(0f, 1000f));
		hVals.Add(VITALTYPE.SandskinDamageBonus.ToString(), new Vital(0f, 1000f));
		hVals.Add(VITALTYPE.GoldBonus.ToString(), new Vital(0f, 1000f));
		hVals.Add(VITALTYPE.DEBUFFRESIST.ToString(), new Vital(0f, 75f));
		return this;
	}

	/// <summary>
	/// Base attack after adjustments plus item and mansion attack bonuses.
	/// </summary>
	public float ReturnBaseAtValue()
	{
		return hVals[VITALTYPE.AT.ToString()].adjustedBaseValue + ReturnValuesWithItems (VITALTYPE.AT);
	}

	/// <summary>
	/// An existing vital only gains val on its base and keeps its MaxValue; a new id creates the
	/// vital.
	/// </summary>
	public void AddVitalSpec(string id, float val, float MaxValue)
	{
		if (hVals.ContainsKey (id)) {
			hVals [id]._valueBase += val;

		} else {
			hVals.Add (id, new Vital (id, val, MaxValue));
		}
	}

	/// <summary>
	/// Resets each vital's current value to its adjusted base before play.
	/// </summary>
	public void PrepareForGame()
	{
		foreach (var hval in this.hVals) {
			hval.Value.CurrentValue = hval.Value.adjustedBaseValue;
		}
	}

	/// <summary>
	/// Serializes the entire static list, so every registered hero is written under the DataHeroes
	/// tag.
	/// </summary>
	public static void Save()
	{
		string stringToJson = Newtonsoft.Json.JsonConvert.SerializeObject(heroSpecs);

		ES2.Save (stringToJson, "saveFile_" + DataController.CurrentData.id + ".rw?tag=DataHeroes");
	}

	/// <summary>
	/// Matching is by index: saved entry i updates heroSpecs[i], so heroes must be registered in
	/// the same order and count as when saved.
	/// </summary>
	public static void Load()
	{
		string loadData = string.Empty;

		List<HeroSpec> loadedHeroes = new List<HeroSpec> ();

		if (ES2.Exists ("saveFile_" + DataController.CurrentData.id + ".rw?tag=DataHeroes") == false) {
			return;
		}

		loadData = ES2.Load<string> ("saveFile_" + DataController.CurrentData.id + ".rw?tag=DataHeroes");

		loadedHeroes = Newtonsoft.Json.JsonConvert.DeserializeObject<List<HeroSpec>>(loadData);

		for(int i = 0; i < loadedHeroes.Count; i++)
		{
			heroSpecs [i].HeroLevel = loadedHeroes [i].HeroLevel;
			heroSpecs [i].blessingsGot = loadedHeroes [i].blessingsGot;
			heroSpecs [i].HPBLESSING = loadedHeroes [i].HPBLESSING;
			heroSpecs [i].ATBLESSING = loadedHeroes [i].ATBLESSING;

			heroSpecs [i].isAvailableToPlay = loadedHeroes [i].isAvailableToPlay;

			// In debugging mode every loaded hero becomes playable whatever was saved.
			if(AdvanceSingleton<GlobalController>.Instance.isDebugging)
			{
				heroSpecs[i].isAvailableToPlay = true;
			}

			// An empty or missing saved id list keeps the current start items; otherwise items are
			// rebuilt from ids as new instances.
			if(loadedHeroes[i].HeroItemIds != null && loadedHeroes[i].HeroItemIds.Count > 0)
			{
				heroSpecs[i].heroCurrentItemsList.Clear();
				heroSpecs[i].HeroItemIds.Clear();

				for (int j = 0; j < loadedHeroes [i].HeroItemIds.Count; j++) {

					heroSpecs[i].AddItem (loadedHeroes [i].HeroItemIds [j]);
				}
			}

			// Only vitals present in both the template and the save are restored. Template-only
			// vitals keep their defaults and save-only keys are ignored.
			var valuesToChange = heroSpecs [i].hVals.Keys.Intersect (loadedHeroes[i].hVals.Keys).ToDictionary(t => t, t => heroSpecs [i].hVals[t]);

			foreach (var vItem in valuesToChange.Keys) {

				heroSpecs [i].hVals [vItem] = loadedHeroes [i].hVals [vItem];

				// The loaded Vital object replaces the template's, and its buffs and modifiers are
				// cleared so only base progress carries over.
				heroSpecs [i].hVals [vItem].buffsList.Clear ();
				heroSpecs [i].hVals [vItem].modifierList.Clear ();
				heroSpecs [i].hVals [vItem]._valueModifier = 0f;
				heroSpecs [i].hVals [vItem]._valueBuff = 0f;
			}

			for (int j = 0; j < loadedHeroes [i].SkillTrayValues.Count; j++) {

				HeroSkillSlot loadedSkill = loadedHeroes [i].SkillTrayValues [j];

				// Slots are matched by id; saved slots with no matching template slot are skipped.
				var skill = heroSpecs [i].SkillTrayValues.Find (item => item.id == loadedSkill.id);

				if (skill != null) {
					skill.LoadPublicData (loadedSkill);
				}
			}

		}
	}

}
