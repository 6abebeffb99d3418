/*
 * A tower block on the world map that leads into a dungeon. It looks up its DungeonData by name
 * for the current world. A click opens either the dungeon-choice menu or the finished-dungeon
 * menu. It shows a broken tower sprite once the dungeon is finished, and ReRender reveals the
 * linked blocks the first time it sees the dungeon finished.
 */
using UnityEngine;
using System.Collections;

public class MapBlockBoss : MapBlockTower {

	/// <summary>
	/// Empty, so landing does not start a shake here.
	/// </summary>
	protected override void ShowUpEvent(AbstractGoTween g)
	{
	}


	protected override void Awake ()
	{
		base.Awake ();

		// The data is replaced only when a match exists; otherwise the serialized value is kept.
		if (DungeonData.dungeonDatasDict [MapEvents.Instance.worldType].Find (delegate(DungeonData _d) {
			return _d.nameID == dungeonNameID;
		}) != null) {
			data = DungeonData.dungeonDatasDict [MapEvents.Instance.worldType].Find (delegate(DungeonData _d) {
				return _d.nameID == dungeonNameID;
			});
		}
	}

	public override void SaveBlockData ()
	{
		// Stores the same list object rather than a copy, and does not save goods as the base
		// does.
		_mapBlockData.finishEventsList = finishActions;
	}

	void Update()
	{
		
		if (Input.GetMouseButtonDown (0)) {
			
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			
			RaycastHit hit;
			
			if (Physics.Raycast (ray, out hit, Mathf.Infinity))
			{
				
				GameObject go = hit.collider.gameObject;
				
				if(go==gameObject)
				{
					Click();
				}
				
			}
			
		}
	}
	

	private void Click()
	{
		// The selection is recorded globally before the menu opens. The hashtable carries the
		// dungeon id, name id and this block.
		AdvanceSingleton<GlobalController>.Instance.selectedDungeon = this;

		AdvanceSingleton<GlobalController>.Instance.MapBlockTowerIDSelected = _id;

		System.Collections.Hashtable h = new System.Collections.Hashtable ();
		h.Add ("dID", dungeonID);
		h.Add ("dIDName", dungeonNameID);
		h.Add ("dungeon", this);

		if (!data.isFinished) {
			AdvanceSingleton<GlobalController>.Instance.AddMenu("menu_chooseDungeon", h);
		}else{
			AdvanceSingleton<GlobalController>.Instance.AddMenu("menu_finishedDungeon", h);
		}
	}

	protected override void initializeAfterLoad ()
	{
		base.initializeAfterLoad ();

		// Looked up again after loading, since the finished state may have changed.
		data = DungeonData.dungeonDatasDict [MapEvents.Instance.worldType].Find (delegate(DungeonData _d) {
			return _d.nameID == dungeonNameID;
		});

		if (data != null) {
			if(data.isFinished)
			{
				blockSprites[0].SetSprite("block_TowerBroken");
			}else{
									
				blockSprites[0].SetSprite("block_Tower");
			}
		}
	}

	public override void ReRender()
	{
		data = DungeonData.dungeonDatasDict [MapEvents.Instance.worldType].Find (delegate(DungeonData _d) {
			return _d.nameID == dungeonNameID;
		});

		if (!data.isFinished) {

						return;
				}

		// landsOpen ensures the linked blocks are revealed only once.
		if(!_mapBlockData.landsOpen)
		{
			_mapBlockData.landsOpen = true;
			MapEvents.Instance.RevealBlocks(linkedBlocks);
		}

		MapEvents.Instance.SaveMapData ();
	}
}
