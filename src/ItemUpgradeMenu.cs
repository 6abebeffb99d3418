/*
 * Upgrade confirmation menu. INI fills the chance, next-level description, item picture and price
 * texts from the passed Hashtable, and shows the proceed button only when both currencies suffice.
 * Message listeners exist only while the menu is enabled.
 */
using System.Collections;
using UnityEngine;

public class ItemUpgradeMenu : Menu_base
{
	[SerializeField]private tk2dTextMesh tMesh_priceGold;
	[SerializeField]private tk2dTextMesh tMesh_priceIgnots;
	[SerializeField]private tk2dBaseSprite sprite_artifact;
	[SerializeField]private tk2dTextMesh tMesh_description;
	[SerializeField]private tk2dTextMesh tMesh_chanceVal;
	[SerializeField]private GameObject obj_proceedButton;

	protected override void OnEnable()
	{
		base.OnEnable();

		Messenger.AddListener("ProceedCraft", ProceedCraft);
		Messenger.AddListener("CloseMenuUpgradeItem", CloseMenuUpgradeItem);
	}

	protected override void OnDisable()
	{
		base.OnDisable();

		Messenger.RemoveListener("ProceedCraft", ProceedCraft);
		Messenger.RemoveListener("CloseMenuUpgradeItem", CloseMenuUpgradeItem);
	}

	protected override void INI(Hashtable h)
	{
		// A craft_chance of 0.5 shows "50%"; the entry must hold a float.
		tMesh_chanceVal.text = (float)h["craft_chance"] * 100 + "%";

		HeroItem it = (HeroItem)h ["item"];

		// Describes the item at the next level, using the second string returned.
		tMesh_description.text = it.ReturnDesiredDescription(HEXCOLORBASE.dark, it.level + 1)[1];
		tMesh_description.maxChars = tMesh_description.text.Length;

		sprite_artifact.SetSprite ("item_" + it.itemName);

		// Shown as owned/needed; price index 0 is coins and index 1 is ignots.
		tMesh_priceGold.text = DataController.CurrentData.gameStatistics.data.coins + "/" +  it.ReturnPrice(0);
		tMesh_priceIgnots.text = DataController.CurrentData.gameStatistics.data.ignots + "/" + it.ReturnPrice(1);

		if (DataController.CurrentData.gameStatistics.data.coins >= it.ReturnPrice (0) && DataController.CurrentData.gameStatistics.data.ignots >= it.ReturnPrice (1))
			obj_proceedButton.SetActive (true);
		else
			obj_proceedButton.SetActive (false);
	}

	void ProceedCraft()
	{
		Exit ();
	}

	/// <summary>
	/// Unlike ProceedCraft, empties endAction before calling Exit.
	/// </summary>
	void CloseMenuUpgradeItem()
	{
		endAction = delegate() {};
		Exit ();
	}
}
