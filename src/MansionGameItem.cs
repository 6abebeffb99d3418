/*
 * Controls the look of a purchasable mansion item and opens its purchase menu. Awake adds a
 * collider when none is assigned. Hided tints every sprite translucent red when coins are below
 * the item's price, or grey otherwise. Unhided resets them to white at once, while Unhide spawns a
 * pick effect and tweens them to white over 0.2 seconds. TryToBuy opens the "BuyMansionItem" menu
 * with the item ID and this component.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;
using DG.Tweening;


public class MansionGameItem : MonoBehaviour {

	[SerializeField]
	string mansionItemID;
	[SerializeField]
	protected List<tk2dBaseSprite> sprites;
	[SerializeField]
	protected List<SpriteRenderer> spritesRenderer;
	[SerializeField]
	BoxCollider box;

	// Use this for initialization
	void Awake () {
		if (box == null)
		{
			box = gameObject.AddComponent<BoxCollider> ();
			if (sprites.Count > 0) 
			{
				// The collider takes the first sprite's width and height with a fixed depth of
				// 100; for example, 3×2 bounds give a size of (3, 2, 100).
				box.size = new Vector3 (sprites[0].GetBounds ().size.x, sprites[0].GetBounds ().size.y,100);
			}else
				box.size = new Vector3(2f,2f,2f);
		
		}

		
	}

	public void Hided()
	{
		// mansionItemID must be a key in MansionItemsDict, because the indexer throws for a
		// missing key.
		var mansionItem = MansionItem.MansionItemsDict [mansionItemID];
		// The comparison is strict, so coins equal to the price count as affordable and give the
		// grey tint.
		if (DataController.CurrentData.gameStatistics.data.coins < mansionItem.MansionItemPrice) 
		{
			for (int i = 0; i < sprites.Count; i++) {
				sprites[i].color = new Color (0.75f, 0f, 0f, 0.5f);
			}

			for (int i = 0; i < spritesRenderer.Count; i++) {
				spritesRenderer[i].color = new Color (0.75f, 0f, 0f, 0.5f);
			}
		} 
		else 
		{
			for (int i = 0; i < sprites.Count; i++) {
				sprites[i].color = new Color (0.4f, 0.4f, 0.4f, 1f);
			}

			for (int i = 0; i < spritesRenderer.Count; i++) {
				spritesRenderer[i].color = new Color (0.4f, 0.4f, 0.4f, 1f);
			}
		}
	}

	public void Unhided()
	{
		for (int i = 0; i < sprites.Count; i++) {
			sprites[i].color = new Color (1f, 1f, 1f, 1f);
		}
			
		for (int i = 0; i < spritesRenderer.Count; i++) {
			spritesRenderer[i].color = new Color (1f, 1f, 1f, 1f);
		}
	}

	public void Unhide()
	{
		// The effect spawns 10 units lower in z than the item.
		PoolManager.Pools ["pool_fx"].Spawn ("efx_pickItem", transform.position-new Vector3(0,0,10), Quaternion.identity);
		for (int i = 0; i < sprites.Count; i++) {
			var i1 = i;
			Go.to (sprites [i1], 0.2f,
				new GoTweenConfig ()
				.colorProp ("color", new Color (1f, 1f, 1f, 1f))
				.setEaseType (GoEaseType.SineOut)
			);
		}

		for (int i = 0; i < spritesRenderer.Count; i++) {
			var i1 = i;
			Go.to (spritesRenderer [i1], 0.2f,
				new GoTweenConfig ()
				.colorProp ("color", new Color (1f, 1f, 1f, 1f))
				.setEaseType (GoEaseType.SineOut)
			);
		}
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void TryToBuy()
	{
		Hashtable args = new Hashtable();
		args.Add("MansionItem", mansionItemID);
		args.Add("MansionGameItem", this);
		AdvanceSingleton<GlobalController>.Instance.AddMenu("BuyMansionItem",args,true,"Menus");
	}
}
