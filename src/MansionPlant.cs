/*
 * A buyable mansion upgrade that, once the game starts, sometimes marks a random enemy on a floor.
 * When that enemy is opened, a plant effect silences it. The constructor registers the item in
 * both item registries under "MansionPlant" and sets it as buyable; LoadItem then applies any
 * saved state. GetItem separately handles the boss-key pickup, opening the tower in the first map
 * block.
 */
using UnityEngine;
using PathologicalGames;
using System;
using System.Collections.Generic;

public class MansionPlant : MansionItem
{

	private Transform plantPrefab;

	/// <summary>
	/// Registering twice under the same key makes Dictionary.Add throw, so only one instance can be
	/// constructed.
	/// </summary>
	public MansionPlant() {
		itemName = "MansionPlant";

		RawGameItem.allItems.Add ("MansionPlant", this);
		MansionItem.MansionItemsDict.Add (itemName, this);

		MansionItemStatus = MANSIONITEMSTATUS.canBuy;

		LoadItem ();
	}

	public override void GameStartEvent ()
	{
		// Each call adds another subscription to EachFloorEvents. The prefab is loaded only once.
		GameController.Instance.EachFloorEvents += MansionPlantShow;
		if (plantPrefab == null) {
			plantPrefab = Resources.Load ("Planters", typeof(Transform))as Transform;
		}
	}
		
	void MansionPlantShow()
	{
		// Random.value lies in [0,1], so a floor is marked with about a 15% chance.
		if (UnityEngine.Random.value > 0.15f)
			return;
		
		if (GameController.Instance.dungeonLevel.floor.floorType != DUNGEONFLOORTYPE.normal)
			return;

		// Only enemies without an Archer component can be targeted.
		List<ObjectMonster> PlantTargets = ObjectMonster.AllMonsterList.FindAll (delegate (ObjectMonster _m) {
			return _m.monsterType == MONSTERTYPE.enemy && _m.GetComponent<Archer>() == null;
		});

		if (PlantTargets == null || PlantTargets.Count == 0)
			return;
		
		ObjectMonster randomMonster = PlantTargets.GetRandomFromList2 ();
		// MakeHit runs later, when the chosen monster raises OpenAction.
		randomMonster.OpenAction += MakeHit;
	}


	void MakeHit(System.EventArgs _args)
	{
		EnemryArgs args = (EnemryArgs)_args;
		if (args == null)
			return;

		ObjectMonster m = args.m;

		if (m.monsterType == MONSTERTYPE.ally)
			return;
		
		// Undiscovered creatures and monsters without InputMonster are left untouched.
		if (!DataController.CurrentData.gameStatistics.ReturnMonsterDiscoverStatus (m.ObjectData.creature_id))
			return;
		

		InputMonster inM = m.GetComponent<InputMonster> ();

		if (inM == null)
			return;

		// Tapping is blocked at once; the silence and effect follow after 0.65 seconds. The null
		// check covers a monster destroyed during the wait.
		inM.SelfAllowToTap = false;
		Go.Wait (this, .65f, delegate(AbstractGoTween obj) {
			if(m != null) {
				m.ReturnObjectData ().EffectStatusList.Add (MODIFIERTYPE.Silence);
				// The effect spawns at the camera position pushed 800 units along z, and
				// PlantHandler receives the target monster.
				PoolManager.Pools["pool_fx"].Spawn(plantPrefab, Camera.main.transform.position + new Vector3(0,0,800), Quaternion.Euler(0, 0, 0)).GetComponent<PlantHandler>().INIHAND(m);
			}
		});
	}

	public MansionPlant AddPrice(int val)
	{
		this.MansionItemPrice = val;
		return this;
	}

	public override void GetItem (Transform _itemTransform, Action _event)
	{
		_itemTransform.localEulerAnglesTo (0.5f, new Vector3 (0, 0, 360), false);
		// Subtracting (0,0,-10) moves the item 10 units further along z than block 0.
		_itemTransform.positionTo (0.49f, MapEvents.Instance.AllBlocks[0].transform.position - new Vector3(0,0,-10), false);

		// Block 0 must be a MapBlockTower, or this cast throws.
		MapBlockTower bossTower = (MapBlockTower)MapEvents.Instance.AllBlocks[0];

		Go.Wait (this, 0.49f,delegate(AbstractGoTween obj) {
			bossTower.ChangeToOpen();
		});

		// The boss key is stored per world type and saved at once.
		DataController.CurrentData.gameStatistics.data.bossKeys [DataController.CurrentData.currentWorldType] = true;
		GameStatics.Save();
	}

	public override string[] ReturnDescription (HEXCOLORBASE hexColor)
	{
		// The localized entry must contain '#': part 0 is the name and part 1 is the description,
		// which gets coloured.
		string[] _descr = I2.Loc.ScriptLocalization.Get ("items/" + itemName).Split ('#');

		_descr [1] = _descr [1].ReturnStringColored (hexColor);

		return _descr;
	}

	public override void SaveItem ()
	{
		GameStatics.Save ();
		base.SaveItem ();
	}


}
