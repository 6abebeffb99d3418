/*
 * Drives a boss health bar built from tk2d sprites and text meshes, animating every part with Go
 * tweens. INI stores the base HP, slides the bar in and grows its fill. RefreshBar and RenderHP
 * turn an HP value into a fraction, which UpdateBar scales to the 485-unit width. SetName fills in
 * the localized title, UpdateMod pops a modifier number, and DestroyBar or RemoveBar fade the
 * parts out, with RemoveBar also deactivating the object. INI must run before the HP methods,
 * because they divide by the stored base value.
 */
using System.Collections.Generic;
using UnityEngine;

public class BossBarHandler : HpBarBase
{
	[SerializeField]
	private List<tk2dBaseSprite> sprites = new List<tk2dBaseSprite>();
	[SerializeField]
	private tk2dBaseSprite spr_bgModifier;
	[SerializeField]
	private List<tk2dTextMesh> txt_mods;
	[SerializeField]
	private tk2dTextMesh tMesh_name;
	[SerializeField]
	private tk2dSlicedSprite sprite_bar;

	private GoTween goBarRed;

	/// <summary>
	/// This is the full fill width. UpdateBar multiplies the HP fraction by it, and INI grows the
	/// bar to the same 485.
	/// </summary>
	private float baseLength = 485;

	public override void SetPosition(float extraY = 0)
	{
		transform.position += new Vector3(0, extraY, 0);
	}

	public override void SetName(string nameID)
	{
		// Only the text before the first '#' of the localized entry is shown, and maxChars is
		// sized to that text so the mesh can hold all of it. The colour tween is relative: it adds
		// 1 to alpha after a 1.7 s delay.
		string[] res       = I2.Loc.ScriptLocalization.Get("enemies/" + nameID).Split('#');
		tMesh_name.text    = res[0];
		tMesh_name.maxChars= tMesh_name.text.Length;
		Go.to(tMesh_name, 0.3f, new GoTweenConfig().colorProp("color", new Color(0,0,0,1), true).setEaseType(GoEaseType.SineOut).setDelay(1.7f));
	}

	public override void INI(float baseValue_hp, float baseValue_at, MONSTERTYPE type, ELEMENT elem = 0)
	{
		this.baseValue_hp = baseValue_hp;

		Go.to(transform,    0.6f, new GoTweenConfig().position(new Vector3(0, 400, -1), false).setEaseType(GoEaseType.ExpoOut));

		for (int i = 0; i < sprites.Count; i++) {
			tk2dBaseSprite sprite = sprites[i];
			Go.to(sprite,  0.6f, new GoTweenConfig().colorProp("color", new Color(0,0,0,1), true).setEaseType(GoEaseType.ExpoOut));
		}

		Go.to(sprite_bar, 0.5f, new GoTweenConfig().vector2Prop("dimensions", new Vector2(485, 36), false).setEaseType(GoEaseType.SineOut).setDelay(0.65f));
		// The fade-in of the first sprite is stopped at 0.65 s. At 1.25 s that sprite gets a short
		// relative colour flash that plays twice in ping-pong, going out and back. This step needs
		// sprites to hold at least one entry.
		Go.Wait(this, 0.65f, objBar => {
			Go.killAllTweensWithTarget(sprites[0]);
		});

		Go.Wait(this, 1.25f, objBar => {
			Go.to(sprites[0], 0.15f, new GoTweenConfig().colorProp("color", new Color(150/255f,75/255f,0.0f,0), true).setIterations(2, GoLoopType.PingPong).setEaseType(GoEaseType.SineOut));
		});
	}

	public void UpdateMod(float val)
	{
		txt_mods[1].text = val.ToString();
		txt_mods[1].transform.localScale = new Vector3(1,1,1);
		// The text is reset to unit scale first, so repeated calls start from the same size. The
		// ping-pong tween adds (0, 0.4, 0) and then returns.
		Go.to(txt_mods[1].transform, 0.1f, new GoTweenConfig().scale(new Vector3(0f,0.4f,0), true).setEaseType(GoEaseType.SineOut).setIterations(2, GoLoopType.PingPong));
	}

	public void UpdateBar(float _val)
	{
		// For example, a fraction of 0.5 gives a width of 242.5 and a height of 33.4.
		float target = baseLength * _val;

		// Pausing the running tween keeps two tweens from fighting over the dimensions when hits
		// arrive less than 0.2 s apart.
		if (goBarRed != null)
			goBarRed.pause();

		goBarRed = Go.to(sprite_bar, 0.2f, new GoTweenConfig().vector2Prop("dimensions", new Vector2(target, 34 - 0.6f), false).setEaseType(GoEaseType.SineOut));
	}

	public override void DestroyBar()
	{
		Go.to(tMesh_name, 0.3f, new GoTweenConfig().colorProp("color", new Color(0,0,0,-1), true).setEaseType(GoEaseType.ExpoOut));

		for (int i = 0; i < sprites.Count; i++) {
			tk2dBaseSprite sprite = sprites[i];
			Go.to(sprite, 0.3f, new GoTweenConfig().colorProp("color", new Color(0,0,0,-1), true).setEaseType(GoEaseType.ExpoOut));
		}
	}

	public override void RefreshBar(float atValue, float hpValue)
	{
		// At exactly base HP the bar is left at the size INI gave it.
		if (hpValue != baseValue_hp)
		{
			UpdateBar(hpValue / baseValue_hp);
		}

	}

	public override void RenderHP(float val)
	{
		UpdateBar(val / baseValue_hp);
	}

	public void RemoveBar()
	{
		Go.to(transform, 0.6f, new GoTweenConfig().position(new Vector3(0, 700, -1), false).setEaseType(GoEaseType.ExpoOut));

		for (int i = 0; i < sprites.Count; i++) {
			tk2dBaseSprite sprite = sprites[i];
			Go.to(sprite,  0.6f, new GoTweenConfig().colorProp("color", new Color(0,0,0,-1), true).setEaseType(GoEaseType.ExpoOut));
		}

		Go.to(tMesh_name,  		 0.3f, new GoTweenConfig().colorProp("color", new Color(0,0,0,-1), true).setEaseType(GoEaseType.SineOut));
		Go.to(spr_bgModifier,    0.3f, new GoTweenConfig().colorProp("color", new Color(0,0,0,0f), false).setEaseType(GoEaseType.SineOut));
		Go.to(txt_mods[0],		 0.3f, new GoTweenConfig().colorProp("color", new Color(1,1,1,0.0f), false).setEaseType(GoEaseType.SineOut));
		Go.to(txt_mods[1],		 0.3f, new GoTweenConfig().colorProp("color", new Color(1,1,1,0.0f), false).setEaseType(GoEaseType.SineOut));

		// Deactivation waits 0.7 s so that the 0.6 s slide and the fades can finish first.
		Go.Wait(this, 0.7f, objBar => {
			gameObject.SetActive(false);
		});
	}

	public override void ChangeLayer (int layerID, int layerOrder)
	{
		// The name and every sprite go to sorting layer 4, five orders above the given layerOrder.
		tMesh_name.renderer.sortingLayerID = 4;
		tMesh_name.SortingOrder = layerOrder + 5;

		for (int i = 0; i < sprites.Count; i++) {
			sprites[i].renderer.sortingLayerID = 4;
			sprites[i].SortingOrder = layerOrder + 5;
		}
	}
}
