/*
 * Tavern popup that tallies sellable inventory items, shows each one as a spawned icon with a
 * running coin total, waits for a click, then pays the total and closes. INI scales it in and
 * starts counting after 0.75s. StartCounting schedules a SpawnItem call for every unit, and
 * coContinue waits out those spawns and then the click. end hands control back to the tavern,
 * drops the sold items, adds gold and destroys the popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SpoilsSellHandler : MonoBehaviour 
{
	[SerializeField]
	private Transform selfTransform;
	[SerializeField]
	private Transform placeForSpoils;
	[SerializeField]
	private tk2dTextMesh tMesh_coinsVal;

	private List<ButtonGameItem> btns = new List<ButtonGameItem>();
	private List<Transform> spoils = new List<Transform> ();

	private TavernController tavern;

	private int valToAdd = 0;
	//---
	void Awake()
	{
		// Starts at zero scale so INI can grow it in.
		selfTransform.localScale = new Vector3 (0, 0, 0);
	}
	//---
	public void INI (TavernController tavern)
	{
		this.tavern = tavern;
		tMesh_coinsVal.text = "0";
		Go.to (selfTransform, 0.5f, new GoTweenConfig ().scale (1).setEaseType (GoEaseType.BackOut));
		Go.Wait (this, 0.75f, delegate(AbstractGoTween obj) {
			StartCounting ();
		});
	}
	//---
	private void StartCounting ()
	{
		btns = ControllerItemsMenu.Instance.list_btnItems.FindAll (delegate(ButtonGameItem btn)
		{ return btn.item != null && btn.item.isForSell; });
		
		float timeTotal = 0;
		for (int i = 0; i < btns.Count; i++) {
			// Declared inside the loop, so each scheduled wait captures its own item.
			ItemData itm = btns[i].item;
			// Per button, units spawn at 0.1s, 0.4s, 0.7s and so on. The budget allows 0.4s per
			// unit, so amounts 3 and 2 give a 2.0s wait before clicks are read.
			timeTotal += (btns[i].amount * 0.4f);
			for (int j = 0; j < btns[i].amount; j++)
			{
				float timer = j * 0.3f + 0.1f;
				Go.Wait(this, timer, delegate(AbstractGoTween _obj) {
					SpawnItem(itm);
				});
			}
		}

		StartCoroutine (coContinue (timeTotal));
	}
		//-------
	private void SpawnItem (ItemData _item)
	{
		// The total counts one price per spawned unit.
		valToAdd += _item.ReturnPrice();
		Transform newT = PathologicalGames.PoolManager.Pools["Objects"].Spawn("icon_item", new Vector3(0,0,0), Quaternion.identity);
		newT.localScale = new Vector3 (1, 1, 1);
		tk2dSprite newSpr = newT.GetComponent <tk2dSprite> ();
		newSpr.SetSprite (_item.picID);
		newT.parent = placeForSpoils;
		newSpr.scale = new Vector3 (0, 0, 0);
		Go.to (newSpr, 0.3f, new GoTweenConfig ().vector3Prop ("scale", new Vector3 (1, 1, 1)).setEaseType (GoEaseType.BackOut));
		spoils.Add (newT);
		RenderSpoils();
	}
	
	private void RenderSpoils ()
	{
		// Icons are spaced 36 apart, or 24 when the game's spoil list has more than 10 entries.
		float _diffValue = 36;
		if (GameController.Instance.spoilItemsID.Count > 10)
		{
			_diffValue = 24;
		}
		// Example with three icons at 36: -54 + 36 - 4 = -22, giving x values -22, 14 and 50. Each
		// later icon gets a z one lower.
		float _oddPosition = (_diffValue * spoils.Count * 0.5f) * (-1) + _diffValue - 4;
		for (int i = 0; i < spoils.Count; i++) {
			spoils[i].localPosition = new Vector3 (_oddPosition + i * _diffValue, 0, -1 * i);
		}
		
		// A single icon is centred.
		if (spoils.Count == 1) {
			spoils[0].localPosition = new Vector3 (0, 0, 0);
		}
		
		tMesh_coinsVal.text = valToAdd.ToString();
		Go.to (tMesh_coinsVal.transform, 0.1f, new GoTweenConfig ().scale (new Vector3 (0, 0.3f, 0), true).setEaseType (GoEaseType.BackOut).setIterations (2, GoLoopType.PingPong));
	}
	
	IEnumerator coContinue (float delayTime)
	{
		yield return new WaitForSeconds (delayTime);
		// The click is read only after the spawn budget has passed, so an early click is ignored.
		while (true)
		{
			if (Input.GetMouseButtonDown(0)) {
				break;
			}
			yield return 0;
		}
		Go.to (selfTransform, 0.5f, new GoTweenConfig ().scale (new Vector3 (1, 0, 1)).setEaseType (GoEaseType.BackIn));
		// 0.52s lets the 0.5s collapse finish before end destroys the popup.
		Go.Wait (this, 0.52f, delegate(AbstractGoTween obj) {
			end();
		});
	}
	
	private void end ()
	{
		tavern.publicINI ();
		foreach( ButtonGameItem btn in btns)
		{
			btn.DropItem();
		}
		
		ObjectHero.Instance.Gold_VALUE += valToAdd;
		GameController.Instance.GetCoinsEvent(valToAdd);
		Destroy (gameObject);
	}
}
