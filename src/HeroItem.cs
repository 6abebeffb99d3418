/*
 * Holds one hero item's level, found flag, vital flags and description, with upgrade prices per
 * level and JSON persistence through Easy Save 2. The static Save and Load walk itemsDictionary
 * and call each item's SaveData or LoadData. Loading copies back only isFound and level, then
 * calls the virtual IniState. GetItem animates a pickup toward the map's second global button,
 * then marks the item found and saves it.
 */
using UnityEngine;
using System.Collections.Generic;
using I2.Loc;
using Newtonsoft.Json;

[System.Serializable]
public class HeroItem : RawGameItem, IDescribable {

	public static Dictionary<string, HeroItem> itemsDictionary = new Dictionary<string, HeroItem>();
	public static List<HeroItem> itemsList = new List <HeroItem>();

	public bool isFound;

	public HEROCLASS heroClass;
	public ItemShopSlot.ITEMTYPE type;
	public int level;
	public VITALTYPE vitalTypeFlag;
	public bool ReturnIfHaveVital(VITALTYPE vitalTypeFlagTo)
	{

		// True only when every bit of the argument is set: with flags 0b0110, asking 0b0010 gives
		// true and 0b0011 gives false.
		if((vitalTypeFlag & vitalTypeFlagTo) == vitalTypeFlagTo)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Indexed by level: level 2 costs 50 gold and 8 resource, and level 5, the max, costs 0.
	/// </summary>
	protected int[] UpgradeCostGold = new int[]
	{
		0,
		25,
		50,
		100,
		200,
		0
	};

	protected int[] UpgradeCostRes = new int[]
	{

		0,
		4,
		8,
		12,
		18,
		0
	};



	public string descriptionID = string.Empty;
	protected Dictionary<string, float> valsID = new Dictionary<string, float>();

	private int levelMax = 5;

	public Dictionary<string, float> ValuesWithKey = new Dictionary<string, float>();

	public virtual void InitializeWithHero (HeroSpec h)
	{
	}

	public virtual void IniState()
	{
	}

	public bool ReturnMaxLevel()
	{
		if( level >= levelMax)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// id 0 reads gold, id 1 reads resource, and any other id gives 0; level must stay in 0..5.
	/// </summary>
	public virtual int ReturnPrice(int id)
	{
		if (id == 0)
		{
			return UpgradeCostGold [level];
		}
		if (id == 1)
		{
			return UpgradeCostRes [level];
		}
		return 0;
	}

	public string[] iGetDescription(HEXCOLORBASE hexColor)
	{
		// The localized text must contain at least one '#'; the segment at index 1 is colored,
		// then its placeholders are filled from valsID.
		string[] seggs = I2.Loc.ScriptLocalization.Get ("items/" + descriptionID).Split ('#');
		Debug.Log (valsID.Count);
		seggs[1] = seggs[1].ReturnStringColored (hexColor);
		seggs[1] = seggs[1].ReturnStringValues(valsID);
		Debug.Log (seggs[1]+"AFTER");
		return seggs;
	}

	public override string[] ReturnDescription(HEXCOLORBASE hexColor)
	{
		string[] seggs = I2.Loc.ScriptLocalization.Get ("items/" + descriptionID).Split ('#');
		Debug.Log (seggs[1]);
		seggs[1] = seggs[1].ReturnStringColored (hexColor);
		seggs[1] = seggs[1].ReturnStringValues(valsID);
		Debug.Log (seggs[1]+"AFTER");
		return seggs;
	}

	public virtual string[] ReturnDesiredDescription(HEXCOLORBASE hexColor, int desiredLevel)
	{
		string[] seggs = I2.Loc.ScriptLocalization.Get ("items/" + descriptionID).Split ('#');
		Debug.Log (seggs[1]);
		seggs[1] = seggs[1].ReturnStringColored (hexColor);
		seggs[1] = seggs[1].ReturnStringValues(valsID);
		return seggs;
	}



	//saving
	public virtual void SaveData()
	{
		// Each item is stored under its own items_ tag in the save file for the current data id.
		string _itemJson = JsonConvert.SerializeObject(this);
		ES2.Save (_itemJson, "saveFile_" + DataController.CurrentData.id + ".rw" + "?tag=items_"+ itemName);
	}
	public virtual void LoadData()
	{
		// In-memory data is checked first; the file is read only if that data is null or lacks the
		// tag, and nothing changes if neither has it.
		ES2Data _gameData = DataController.CurrentData.GetES2DATA();
		if (_gameData != null)
		{
			if (_gameData.TagExists ("items_" + itemName))
			{			
				var item = JsonConvert.DeserializeObject<HeroItem>( _gameData.Load<string>("items_" + itemName));
				isFound = item.isFound;
				level = item.level;
				IniState ();
				return;
			}
		}
		if (!ES2.Exists("saveFile_" + DataController.CurrentData.id + ".rw" + "?tag=items_" + itemName))
			return;
		var _item = JsonConvert.DeserializeObject<HeroItem>(ES2.Load<string>("saveFile_" + DataController.CurrentData.id + ".rw" + "?tag=items_" + itemName));
		isFound = _item.isFound;
		level = _item.level;
		IniState();
	}
	public static void Save ()
	{
		foreach (var _item in HeroItem.itemsDictionary.Values) 
		{
			_item.SaveData ();
		}
	}
	public static void Load()
	{
		foreach (var _item in HeroItem.itemsDictionary.Values) 
		{
			_item.LoadData ();
		}
	}

	public override void GetItem(Transform _itemTransform, System.Action endAction)
	{
		// The pulse waits 0.5 s so that it starts as the item arrives.
		_itemTransform.localEulerAnglesTo(0.5f, new Vector3(0, 0f, 360));
		_itemTransform.positionTo(0.49f, ControllerGlobalMap.Instance.globalButtons[1].transform.position - new Vector3(0, 0, -10));

		Go.to (ControllerGlobalMap.Instance.globalButtons[1].transform, 0.1f, new GoTweenConfig ().setIterations (2, GoLoopType.Yoyo).vector3Prop ("localScale", new Vector3(0.8f, 0.8f, 0.8f)).setDelay (0.5f));
		isFound = true;
		SaveData ();
	}

}
