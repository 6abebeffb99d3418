/*
 * Hides the tip behind an opaque fader when it is spawned. From 0.1 s after INI, the fader fades
 * out over 0.25 s and is then turned off.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class NewMonsterTip : Menu_base
{
	[SerializeField] tk2dTextMesh tMesh_leib;
	[SerializeField] tk2dTextMesh tMesh_description;

	[SerializeField] public List<tk2dTextMesh> tmeshes;
	[SerializeField] tk2dTextMesh t_traits;
	[SerializeField] tk2dTextMesh t_effects;
	[SerializeField] tk2dTextMesh t_attackType;
	[SerializeField] Transform transform_monster;
	[SerializeField] tk2dBaseSprite spr_fader;

	protected override void INI (Hashtable h)
	{
		Go.Wait (this, 0.1f, delegate(AbstractGoTween obj) {
			Unfade();
		});
	}

	void Unfade()
	{
		// The fader is deactivated only in onComplete, after its alpha reaches 0.
		Go.to (spr_fader, 0.25f, new GoTweenConfig().tk2dAlpha(spr_fader.color, 0f).setEaseType(GoEaseType.Linear).onComplete(delegate(AbstractGoTween obj) {
			spr_fader.gameObject.SetActive(false);	
		}));
	}

	void Fade()
	{
		spr_fader.gameObject.SetActive (true);
		spr_fader.color = new Color(spr_fader.color.r, spr_fader.color.g, spr_fader.color.b, 1f);
	}

	/// <summary>
	/// Resets the fader to opaque on spawn, so the tip starts covered each time it appears.
	/// </summary>
	void OnSpawned()
	{
		Fade ();
	}
	#region Monster
	void CheckVitalValue(Vital v, tk2dTextMesh t, bool reverted = false)
	{
	}
	#endregion Monster
}
