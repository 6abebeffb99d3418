/*
 * Shows the purchase menu for one mansion item. INI receives a Hashtable with the item's
 * dictionary key and the scene object that represents it, and fills the name, description and
 * price. Buy either flashes the price when coins are short, or spends the coins, marks the item
 * owned and saves it. It then queues the scene object's Unhide and closes the menu.
 */
using UnityEngine;
using System.Collections;

public class MansionNewItem : Menu_base {

	[SerializeField]
	private tk2dTextMesh tMesh_leib;
	[SerializeField]
	private tk2dTextMesh tMesh_descr;
	[SerializeField]
	private tk2dTextMesh tMesh_priceTxt;

	[SerializeField]
	private GameObject obj_buyBtn;

	private MansionItem item;
	private MansionGameItem itemPiece;

	public void Buy() {

		if (DataController.CurrentData.gameStatistics.data.coins < item.MansionItemPrice) {
			NotEnoughCoins ();
			return;
		}

		MansionController.Instance.AddCoins (-item.MansionItemPrice);
		item.MansionItemStatus = MANSIONITEMSTATUS.alreadyHave;
		item.SaveItem ();
		MansionController.Instance.CheckStatus ();
		// Unhide is added to endAction before Exit is called.
		endAction += new System.Action (itemPiece.Unhide);
		Exit ();
	}

	void NotEnoughCoins() {
		// Two PingPong iterations turn the price orange and then back, giving a short 0.2 second
		// flash.
		Go.to(tMesh_priceTxt, 0.1f, new GoTweenConfig ()
			.colorProp("color", new Color(1f, 0.5f, 0f))
			.setEaseType(GoEaseType.Linear)
			.setIterations(2, GoLoopType.PingPong)
			);
	}

	protected override void INI (System.Collections.Hashtable h)
	{

		// Requires "MansionItem" to be a string key already present in MansionItemsDict; a missing
		// key throws.
		item = MansionItem.MansionItemsDict [(string)h ["MansionItem"]];

		itemPiece = (MansionGameItem)h ["MansionGameItem"];

		string[] strs = item.ReturnDescription (HEXCOLORBASE.lightMonochrome);

		tMesh_leib.text = strs [0];
		// maxChars is set to the exact text length so the text mesh can hold the whole string.
		tMesh_leib.maxChars = tMesh_leib.text.Length;

		tMesh_descr.text = strs [1];
		tMesh_descr.maxChars = tMesh_descr.text.Length;

		tMesh_priceTxt.text = item.MansionItemPrice.ToString ();


		// Owned items hide the buy button, so Buy is only reachable for items not yet owned.
		if (item.MansionItemStatus == MANSIONITEMSTATUS.alreadyHave) {
			obj_buyBtn.SetActive (false);
		} else {
			obj_buyBtn.SetActive (true);
		}
	}
}
