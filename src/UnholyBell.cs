using System;
using I2.Loc;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Relic of the undead act; once found it weakens the cow boss. The found flag is restored from
/// the current save when it is constructed.
/// </summary>
public class UnholyBell : RawGameItem
{
	public bool isFound;
	public UnholyBell()
	{
		itemName = "UnholyBell";
		spriteID = "item_UnholyBell";
		allItems.Add("UnholyBell", this);
		colors = new Color[]
		{
			new Color(0.61960787f, 0.8627451f, 1f, 1f),
			new Color(1f, 0.11764706f, 0.7921569f, 1f)
		};
		LoadItem();
	}
	/// <summary>
	/// Marks the bell found and saves it under the tag LoadItem reads.
	/// </summary>
	public override void GetItem(Transform _itemTransform, Action _event)
	{
		isFound = true;
		itemFound = isFound;
		ES2.Save<string>(JsonConvert.SerializeObject(this), "saveFile_" + DataController.CurrentData.id + ".rw?tag=itemsUnique_" + itemName);
		_itemTransform.localEulerAnglesTo(0.5f, new Vector3(0f, 0f, 360f), false);
		_itemTransform.positionTo(0.49f, MapEvents.Instance.AllBlocks[0].transform.position - new Vector3(0f, 0f, -10f), false);
		GameStatics.Save();
	}
	public override string[] ReturnDescription(HEXCOLORBASE hexColor)
	{
		string[] array = ScriptLocalization.Get("items/" + itemName, false).Split(new char[]
		{
			'#'
		});
		array[1] = array[1].ReturnStringColored(hexColor);
		return array;
	}
	private void LoadItem()
	{
		if (DataController.CurrentData == null)
		{
			return;
		}
		ES2Data es2DATA = DataController.CurrentData.GetES2DATA();
		if (es2DATA != null && es2DATA.TagExists("itemsUnique_" + itemName))
		{
			isFound = JsonConvert.DeserializeObject<HeroItem>(es2DATA.Load<string>("itemsUnique_" + itemName)).isFound;
			return;
		}
		if (!ES2.Exists("saveFile_" + DataController.CurrentData.id + ".rw?tag=itemsUnique_" + itemName))
		{
			return;
		}
		isFound = JsonConvert.DeserializeObject<HeroItem>(ES2.Load<string>("saveFile_" + DataController.CurrentData.id + ".rw?tag=itemsUnique_" + itemName)).isFound;
	}

	/// <summary>
	/// Run once through GameEventInformerCallBack: it unsubscribes first, then lowers the boss's
	/// AT by 0.3 and plays the curse on it.
	/// </summary>
	public void WeakenCowEvent()
	{
		GameController.Instance.GameEventInformerCallBack -= WeakenCowEvent;
		ObjectMonster objectMonster = ObjectMonster.AllMonsterList.Find((ObjectMonster _m) => _m.monsterType == MONSTERTYPE.boss);
		objectMonster.ReturnObjectData().VitalParameteres.Params["AT"].AddModifier(new VitalModifier(-0.3f));
		PathologicalGames.PoolManager.Pools["pool_fx"].Spawn("Curse", objectMonster.transform.position + new Vector3(0f, 30f, 0f), Quaternion.Euler(0f, 0f, 0f));
	}
}
