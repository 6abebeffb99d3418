/*
 * Floating label that tints itself, rises and fades, then returns to the "DungeonMisc_pool" pool
 * after 7s. AddGoldVals adds gold to the hero and raises the gather and coin events.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using I2.Loc;

public class SpoilNotificator : MonoBehaviour 
{
	[SerializeField]
	private tk2dTextMesh tMesh_leib;
	
	public void Notify (string t, Color[] col)
	{
		tMesh_leib.color = col[0];
		// Two or more colours turn on a gradient from col[0] to col[1], and any further colours
		// are ignored. One colour draws flat.
		if (col.Length > 1) {
			tMesh_leib.useGradient = true;
			tMesh_leib.color2 = col[1];
		} else {
			tMesh_leib.useGradient = false;
		}
		tMesh_leib.text =  t;
		tMesh_leib.maxChars = tMesh_leib.text.Length;
		Go.to (transform, 0.6f, new GoTweenConfig ().vector3Prop ("localPosition", new Vector3 (0, 40, 0), true).setEaseType (GoEaseType.BackOut));
		// A relative alpha change of -1 starting at 0.5s fades a fully opaque label to invisible
		// in 0.1s.
		Go.to (tMesh_leib, 0.1f, new GoTweenConfig ().colorProp ("color", new Color (0, 0, 0, -1), true).setEaseType (GoEaseType.ExpoOut).setDelay (0.5f));
		if (tMesh_leib.useGradient) {
			Go.to (tMesh_leib, 0.1f, new GoTweenConfig ().colorProp ("color2", new Color (0, 0, 0, -1), true).setEaseType (GoEaseType.ExpoOut).setDelay (0.5f));
		}
		
		StartCoroutine(RemoveObject());
		
	}
	
	IEnumerator RemoveObject()
	{
		yield return new WaitForSeconds(7.0f);
		// Despawning into this pool assumes the label was spawned from it.
		PathologicalGames.PoolManager.Pools["DungeonMisc_pool"].Despawn(transform);
		
	}
	
	
	public void AddGoldVals(int val, string BlockName)
	{
		ObjectHero.Instance.Gold_VALUE += val;
		GameController.Instance.GatherItemEvent("GoldCoin");
		GameController.Instance.GetCoinsEvent(val);
		GameController.Instance.GatherItemEvent(BlockName);
	}
}
