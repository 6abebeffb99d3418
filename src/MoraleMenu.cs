/*
 * Shows one morale state. The "morale" hash entry, cast to MORALE, names the icon sprite and a
 * localized '#'-separated title and description.
 */
using System;
using UnityEngine;
using System.Collections;
using DG.Tweening;
using I2.Loc;

public class MoraleMenu : Menu_base
{
	[SerializeField] tk2dTextMesh tMesh_leib;
	[SerializeField] tk2dTextMesh tMesh_descr;
	[SerializeField] tk2dBaseSprite spr_icon;

	protected override void INI (Hashtable h)
	{
		MORALE mrl = (MORALE)(int)h ["morale"];

		spr_icon.SetSprite ("morale_" + mrl.ToString());

		// The localized entry needs a '#', or mrlData[1] throws.
		string[] mrlData = ScriptLocalization.Get ("descr/morale_" + mrl.ToString()).Split ('#');
		tMesh_leib.text = mrlData [0];
		tMesh_descr.text = mrlData [1];
	}
}
