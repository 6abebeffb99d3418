/*
 * Lists every dungeon in DungeonSpec.dungeonsList as a pooled button and returns them all to the
 * Menus pool in EndHandler.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;

public class Menu_chooseDungeon : Menu_base
{
	[SerializeField] private Transform dungeonsTransformParent;
	private List<Transform> dungeonButtonsList = new List<Transform>();

	protected override void OnEnable()
	{
		Messenger.AddListener ("CloseMenu_chooseDungeon", CloseMenu_chooseDungeon);
	}

	protected override void OnDisable()
	{
		Messenger.RemoveListener ("CloseMenu_chooseDungeon", CloseMenu_chooseDungeon);
	}

	protected override void INI(Hashtable h)
	{
		for (int i = 0; i < DungeonSpec.dungeonsList.Count; i++) {
			Transform button_dungeon = PoolManager.Pools["Menus"].Spawn("button_dungeon", new Vector3(0, 0, 0), Quaternion.identity);
			button_dungeon.transform.parent = dungeonsTransformParent;
			// Button i goes to y = 230 - 260i, giving 230, -30, -290; the list keeps each button
			// for EndHandler.
			button_dungeon.transform.localPosition = new Vector3 (-22f, (230 - i * 260), 26);
			button_dungeon.GetComponent<Button_dungeon>().INI(DungeonSpec.dungeonsList[i]);
			dungeonButtonsList.Add(button_dungeon);
		}
	}
	#region Base
	void CloseMenu_chooseDungeon()
	{
		Exit ();
	}
	#endregion Base
	/// <summary>
	/// Despawns the menu and every button, then empties the list so the next INI does not hold
	/// stale entries.
	/// </summary>
	protected override void EndHandler (AbstractGoTween tw)
	{
		PathologicalGames.PoolManager.Pools ["Menus"].Despawn (transform);

		foreach (var b in dungeonButtonsList) {
			PathologicalGames.PoolManager.Pools ["Menus"].Despawn (b);
		}

		dungeonButtonsList.Clear ();
	}
}
