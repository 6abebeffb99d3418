/*
 * Unique boss totem item that remembers per save slot whether it was found. Construction registers
 * it and calls LoadItem to restore isFound. GetItem sets the flag, saves its JSON under an
 * itemsUnique tag for the current save id, then spins it and moves it toward the first map block.
 * Weaken applies a -0.3 modifier to the boss monster's AT parameter and unsubscribes itself first,
 * so it runs once per subscription.
 */
using System;
using I2.Loc;
using Newtonsoft.Json;
using UnityEngine;

public class BossTotem : RawGameItem
{
	public bool isFound;
	public BossTotem()
	{
		itemName = "BossTotem";
		spriteID = "item_BossTotem";
		allItems.Add("BossTotem", this);
		colors = new Color[]
		{
			new Color(0.61960787f, 0.8627451f, 1f, 1f),
			new Color(1f, 0.11764706f, 0.7921569f, 1f)
		};
		LoadItem();
	}
	public override void GetItem(Transform _itemTransform, Action _event)
	{
		isFound = true;
		// itemFound mirrors isFound so the base item state agrees with the persisted flag.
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
		// The cached save data takes priority; the direct file check runs only when the tag is
		// missing from it.
		if (es2DATA != null && es2DATA.TagExists("itemsUnique_" + itemName))
		{
			HeroItem heroItem = JsonConvert.DeserializeObject<HeroItem>(es2DATA.Load<string>("itemsUnique_" + itemName));
			isFound = heroItem.isFound;
			return;
		}
		if (!ES2.Exists(string.Concat(new object[]
		{
			"saveFile_",
			DataController.CurrentData.id,
			".rw?tag=itemsUnique_",
			itemName
		})))
		{
			return;
		}
		HeroItem heroItem2 = JsonConvert.DeserializeObject<HeroItem>(ES2.Load<string>(string.Concat(new object[]
		{
			"saveFile_",
			DataController.CurrentData.id,
			".rw?tag=itemsUnique_",
			itemName
		})));
		isFound = heroItem2.isFound;
	}

	public void Weaken()
	{
		GameController.Instance.GameEventInformerCallBack -= Weaken;
		ObjectMonster objectMonster = ObjectMonster.AllMonsterList.Find((ObjectMonster _m) => _m.monsterType == MONSTERTYPE.boss);
		objectMonster.ReturnObjectData().VitalParameteres.Params["AT"].AddModifier(new VitalModifier(-0.3f));
		// The curse effect spawns 30 units above the boss, drawn from the shared effect pool.
		PathologicalGames.PoolManager.Pools["pool_fx"].Spawn("Curse", objectMonster.transform.position + new Vector3(0f, 30f, 0f), Quaternion.Euler(0f, 0f, 0f));
	}
}
