/*
 * Shows a newly found item with its icon, its name plus one bracketed tag, and its description. It
 * then marks the item discovered, saves it and plays the particle burst.
 */
using UnityEngine;
using System.Collections;
using System;
using I2.Loc;

public class NewItemMenu : Menu_base
{
	[SerializeField] tk2dTextMesh tMesh_leib;
	[SerializeField] tk2dTextMesh tMesh_descr;
	[SerializeField] tk2dBaseSprite spr_icon;
	[SerializeField] ParticleSystem psNewItem;

	protected override void INI (Hashtable h)
	{
		ItemData item = (ItemData)h ["item"];
        spr_icon.SetSprite(item.picID, COLLECTIONLINKS.Dungeon);
		string[] itHED = item.ReturnDescription (HEXCOLORBASE.lightMonochrome);

		// The tag checks run in order and each match overwrites the one before, so only the last
		// matching tag shows. An ammo item that is also for sale shows the ForSell tag.
		string additionalText = string.Empty;
		if (!item.merge) {
			additionalText = " [ " + ScriptLocalization.Get ("items/BigItem") + " ]";
		}

		tMesh_leib.text = itHED[0] + additionalText;
		// maxChars follows every change to the text so the whole line is drawn.
		tMesh_leib.maxChars = tMesh_leib.text.Length;

		if (item.haveAmmo) {
			additionalText = " [ " + ScriptLocalization.Get ("items/Ammo") + " ]";
			// @AVal in the localized tag becomes the ammo count; the durability tag uses the same
			// marker.
			additionalText = additionalText.Replace ("@AVal", item.ReturnAmmo ().ToString());
			tMesh_leib.text = itHED[0] + additionalText;
			tMesh_leib.maxChars = tMesh_leib.text.Length;
		}

		if (item.haveDurability) {
			additionalText = " [ " + ScriptLocalization.Get ("items/Durability") + " ]";
			additionalText = additionalText.Replace ("@AVal", item.ReturnDurabilityString ());
			tMesh_leib.text = itHED[0] + additionalText;
			tMesh_leib.maxChars = tMesh_leib.text.Length;
		}

		if (item.isForSell) {
			additionalText = " [ " + ScriptLocalization.Get ("items/ForSell") + " ]";
			tMesh_leib.text = itHED[0] + additionalText;
			tMesh_leib.maxChars = tMesh_leib.text.Length;			
		}

		if(item.dungeonItemUseType == DUNGEONITEMUSETYPE.alchemy)
		{
			additionalText = " [ " + ScriptLocalization.Get ("items/Craft") + " ]";
			tMesh_leib.text = itHED[0] + additionalText;
			tMesh_leib.maxChars = tMesh_leib.text.Length;			
		}

		tMesh_descr.text = itHED[1];
		tMesh_descr.maxChars = tMesh_descr.text.Length;
		item.isDiscovered = true;
		item.Save ();

		psNewItem.Play ();
	}
}
