using System;
using System.Collections.Generic;
using I2.Loc;
using Newtonsoft.Json;

/// <summary>
/// Base of every dungeon item: the fields each item's constructor sets, the actions a use runs,
/// its saved state and its description. Each item built is registered in ItemDatasList, so a
/// loaded save can reload them all.
/// </summary>
public class ItemData : IDescribable
{
	public static List<ItemData> ItemDatasList = new List<ItemData>();

	public string id;
	public string picID;
	public float ChanceToDrop;
	public bool dontAllowInPool;
	public float shopChance;

	public DUNGEONITEMTYPE dungeonItemType;
	public DUNGEONITEMUSETYPE dungeonItemUseType;
	public ITEMCASTTYPE itemCastType;
	public ELEMENT element;
	// Null for items that no quest asks for by type.
	public ITEMQUESTTYPE? itemQuestType;
	public VITALTYPE vitalTypeFlag;

	// Saved state, see Save and Load.
	public ITEMSTATUS itemstatus;
	public bool isDiscovered;
	public bool isSelected;
	public bool isRecipeFound;

	public bool merge = true;
	public bool isMergeMenu;
	public bool isSalvagable;
	public bool isForSell;
	public bool isTwoHanded;

	public bool haveAmmo;
	public int ammoValue;
	public string ammoID = string.Empty;
	public float shootDelayTime;
	public string throwHitSoundEnd = string.Empty;

	public bool haveDurability;
	public int durabilityValue;
	// Set once an equipped item has given its one-time bonus; kept across a saved run.
	public bool GetBuffed;

	public int sell_value;
	public int buy_value;
	public int armoryPrice;

	public ButtonGameItem btnItem;
	public ObjectHero hero_holder;

	// Values put into the description text, for example "@val0".
	public Dictionary<string, float> valsID = new Dictionary<string, float>();
	// Bonuses to the hero's vitals, keyed by the VITALTYPE name; read by HeroSpec.
	public Dictionary<string, float> ValuesWithKey = new Dictionary<string, float>();
	public List<ReceipPrice> RecipePriceList = new List<ReceipPrice>();

	// Run when the item is used on the hero or taken from a container.
	public Action GlobalAction = () => { };
	// Run on the creature the item was used on.
	public Action<ObjectCore> TargetCoreAction = (ObjectCore target) => { };

	public ItemData()
	{
		ItemDatasList.Add(this);
	}

	public string ReturnType()
	{
		return GetType().Name;
	}

	#region USE

	/// <summary>
	/// Uses amount items of a stack at once.
	/// </summary>
	public void GlobalActionMerged(int amount)
	{
		for (int i = 0; i < amount; i++)
		{
			GlobalAction();
		}
	}

	public virtual bool CheckAllowToUse(SkillReciever c)
	{
		return true;
	}

	public virtual void InitializeItemData()
	{
	}

	public virtual void ExtraInitializeOnLoad()
	{
	}

	public virtual void InitializeObject(ButtonGameItem btnItem)
	{
		this.btnItem = btnItem;
	}

	public virtual void PassiveAwakeItem()
	{
	}

	public virtual void RemovePassiveEffets(int amount)
	{
	}

	public virtual void DropItem()
	{
	}

	public virtual void INI()
	{
	}

	public virtual void ChangeDurability()
	{
	}

	#endregion

	#region VALUES

	public virtual float ReturnValue()
	{
		return 0;
	}

	public int ReturnAmmo()
	{
		return ammoValue;
	}

	public virtual string ReturnDurabilityString()
	{
		return durabilityValue.ToString();
	}

	public int ReturnPrice()
	{
		return sell_value;
	}

	/// <summary>
	/// True only when every bit of the given flag is set in this item's flags.
	/// </summary>
	public bool ReturnIfHaveVital(VITALTYPE vitalTypeFlagTo)
	{
		return (vitalTypeFlag & vitalTypeFlagTo) == vitalTypeFlagTo;
	}

	public bool CheckItemDiscovered()
	{
		return isDiscovered;
	}

	#endregion

	#region DESCRIPTION

	/// <summary>
	/// The localized entry "items/" + id is split on '#': part 0 is the title, part 1 the text,
	/// which gets its colours and the values of valsID.
	/// </summary>
	public string[] ReturnDescription(HEXCOLORBASE hexColor)
	{
		return GetStandartDescription(hexColor, valsID);
	}

	public string[] iGetDescription(HEXCOLORBASE hexColor)
	{
		return ReturnDescription(hexColor);
	}

	public string[] GetDescription()
	{
		return null;
	}

	public string[] GetStandartDescription(HEXCOLORBASE hexColor, Dictionary<string, float> vals)
	{
		string[] desc = ScriptLocalization.Get("items/" + id).Split('#');
		desc[1] = desc[1].ReturnExtraStringValues(hexColor);
		desc[1] = desc[1].ReturnStringValues(vals);
		return desc;
	}

	#endregion

	#region SAVE

	string SaveTag
	{
		get { return "itemsData_" + id; }
	}

	/// <summary>
	/// Saves status, discovered, selected and recipe flags under the tag itemsData_ + id of the
	/// current save file.
	/// </summary>
	public void Save()
	{
		ItemDataSaveValues values = new ItemDataSaveValues(itemstatus, isDiscovered, isSelected, isRecipeFound);
		ES2.Save(JsonConvert.SerializeObject(values), "saveFile_" + DataController.CurrentData.id + ".rw?tag=" + SaveTag);
	}

	/// <summary>
	/// Reads the loaded ES2 data first and the save file if the tag is not there; with no save
	/// the values set by the constructor stay.
	/// </summary>
	public void Load()
	{
		if (DataController.CurrentData == null)
			return;

		string json = null;
		ES2Data es2data = DataController.CurrentData.GetES2DATA();
		if (es2data != null && es2data.TagExists(SaveTag))
		{
			json = es2data.Load<string>(SaveTag);
		}
		else if (ES2.Exists("saveFile_" + DataController.CurrentData.id + ".rw?tag=" + SaveTag))
		{
			json = ES2.Load<string>("saveFile_" + DataController.CurrentData.id + ".rw?tag=" + SaveTag);
		}
		if (json == null)
			return;

		ItemDataSaveValues values = JsonConvert.DeserializeObject<ItemDataSaveValues>(json);
		itemstatus = values.itemstatus;
		isDiscovered = values.isDiscovered;
		isSelected = values.isSelected;
		isRecipeFound = values.isRecipeFound;
	}

	#endregion
}
