/*
 * Drives a pooled monster HP bar with two clipped strips: sprite_clip shows current HP, and the
 * tweened sprite_clip_green shows the HP left after an incoming hit. SetBar resets the bar for a
 * monster and fades it in. After 0.2 s it registers an HpBarEvent with HpBarManager whose handler
 * is GetUpdateBarByEvent. Despawn removes that same event and returns the bar to DungeonMisc_pool.
 * SetBar must run before SetLayerBelow or the damage handler, because both read the monster and
 * values stored there.
 */
using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;

public class HpBarHandler : HpBarBase 
{
	[SerializeField]private List<tk2dBaseSprite> sprites;
	[SerializeField]private tk2dTextMesh tMesh_level;
	[SerializeField]private tk2dTextMesh tMesh_name;
	[SerializeField]private tk2dClippedSprite sprite_clip;
	[SerializeField]private tk2dClippedSprite sprite_clip_green;
	private PhysParameteresData data;
	private Creature c;
	private HpBarEvent e;

	private GoTween goBarRed;
	private GoTween goBarYellow;


	/// <summary>
	/// Kills leftover tweens and zeroes alpha first, so a bar reused from the pool starts fresh.
	/// Clip widths are fractions of the full bar: posVal sets the green strip and curVal sets
	/// sprite_clip. Elements outside the five cases keep whichever icon sprites[0] already had.
	/// </summary>
	public void SetBar(float curVal, float posVal, Monster m)
	{
		data = m.CreatureValues;
		c = m;

		foreach (tk2dBaseSprite tmp in sprites)
		{
			tmp.color = new Color (tmp.color.r, tmp.color.g, tmp.color.b, 0);
		}

		tMesh_level.color = new Color (0, 0, 0, 0);

		Go.killAllTweensWithTarget (this);
		Go.killAllTweensWithTarget (sprite_clip);
		Go.killAllTweensWithTarget (sprite_clip_green);
		Go.killAllTweensWithTarget (tMesh_level);

		foreach (tk2dBaseSprite tmp in sprites)
		{
			Go.killAllTweensWithTarget (tmp);

			tmp.gameObject.SetActive (true);
		}
			
		tMesh_level.gameObject.SetActive (true);
		
		sprite_clip_green.ClipRect = new Rect (0, 0, posVal, 1);

		sprite_clip.ClipRect = new Rect (0, 0, curVal, 1);

		sprite_clip.Build ();
		sprite_clip_green.Build ();

		switch (m.element) {
		case ELEMENT.phys:
			sprites [0].SetSprite ("icon_sword");

			break;
		case ELEMENT.fire:
			sprites [0].SetSprite ("icon_fire");

			break;
		case ELEMENT.ice:
			sprites [0].SetSprite ("icon_frost");

			break;
		case ELEMENT.venom:
			sprites [0].SetSprite ("icon_poison");

			break;
		case ELEMENT.shock:		
			sprites [0].SetSprite ("icon_electro");

			break;
		}

		foreach (tk2dBaseSprite tmp in sprites)
		{
			// Alpha was set to 0 above, so the relative +1 fades each sprite to fully opaque in
			// 0.2 s.
			Go.to (tmp, 0.2f, new GoTweenConfig ().colorProp ("color", new Color (0, 0, 0, 1), true).setEaseType (GoEaseType.SineIn));

			tmp.renderer.sortingOrder = m.defaultBarOrderLayer;
			tmp.renderer.sortingLayerID = 0;
		}
		
		tMesh_level.renderer.sortingOrder = m.defaultBarOrderLayer;
		tMesh_name.renderer.sortingOrder = m.defaultBarOrderLayer;

		tMesh_level.renderer.sortingLayerID = 0;
		tMesh_name.renderer.sortingLayerID = 0;

		Go.to (tMesh_level, 0.2f, new GoTweenConfig ().colorProp ("color", new Color (1, 1, 1, 1), true).setEaseType (GoEaseType.SineIn));			

		// Registration waits 0.2 s, the length of the fade-in.
		e = new HpBarEvent (this, GetUpdateBarByEvent);

		Go.Wait (this, 0.2f, delegate(AbstractGoTween _del) {
			HpBarManager.Instance.AddInList (e);
		});
	}

	/// <summary>
	/// Predicts the HP fraction after args.dmgRaw, using the item or hero damage formula; any other
	/// damage type counts as 0 damage. For example, HP 80 of 100 with 30 predicted damage calls
	/// UpdateBar(0.5, 0.8).
	/// </summary>
	public void GetUpdateBarByEvent(HpBarArgs args)
	{
		float dmgAccount = 0;

		switch (args.returnDamageType)
		{
			case RETURNDAMAGETYPE.byItem:
				dmgAccount = EventManager.Instance.calculateDamageByItem (args.dmgRaw, args.elem, data);				
				break;
		
			case RETURNDAMAGETYPE.byHero:
				dmgAccount = EventManager.Instance.calculateDamageByHero (args.dmgRaw, args.elem, data);
				break;
		}

		UpdateBar ((data.Params["HP"].CurrentValue - dmgAccount) / data.Params["HP"].adjustedBaseValue, data.Params["HP"].CurrentValue / data.Params["HP"].adjustedBaseValue);
	}

	/// <summary>
	/// val is the predicted fraction and curVal the current one. Earlier tweens are paused so they
	/// stop writing, sprite_clip jumps to curVal at alpha 1, and the green strip eases to val in
	/// 0.2 s. When val is 0 or less, sprite_clip blinks endlessly after 0.2 s until the next call
	/// resets its alpha.
	/// </summary>
	public void UpdateBar(float val, float curVal)
	{
				if (goBarRed != null)
					goBarRed.pause ();
		
				if (goBarYellow != null)
					goBarYellow.pause ();
		
			sprite_clip.color = new Color (0, 0, 0, 1);
		
			sprite_clip.ClipRect = new Rect (0, 0, curVal, 1);
		
			goBarRed = Go.to (sprite_clip_green, 0.2f, new GoTweenConfig ().rectProp ("ClipRect", new Rect (0, 0, val, 1), false).setEaseType (GoEaseType.QuadOut));

		
			if (val <= 0) {
				goBarYellow = Go.to (sprite_clip, 0.4f, new GoTweenConfig ().colorProp ("color", new Color (0, 0, 0, -1), true).setEaseType (GoEaseType.SineIn).setIterations (-1, GoLoopType.PingPong).setDelay (0.2f));
			}
	}

	/// <summary>
	/// Shaped as a tween callback. The pool despawn runs only while the object is active.
	/// </summary>
	public void Despawn(AbstractGoTween t)
	{
		HpBarManager.Instance.RemoveFromList (e);

		Go.killAllTweensWithTarget (sprite_clip);
		Go.killAllTweensWithTarget (this);

		if (transform.gameObject.activeSelf)
			PoolManager.Pools ["DungeonMisc_pool"].Despawn (transform);
	}

	/// <summary>
	/// Moves the sprites and level text to sorting layer 6; the name text stays where it is.
	/// </summary>
	public override void SetLayerAbove()
	{
		for (int i = 0; i < sprites.Count; i++)
		{
			sprites[i].renderer.sortingLayerID = 6;
		}

		tMesh_level.renderer.sortingLayerID = 6;	

	}

	/// <summary>
	/// Restores sorting layer 0 and the monster's default order stored by SetBar.
	/// </summary>
	public override void SetLayerBelow()
	{
		for (int i = 0; i < sprites.Count; i++)
		{
			sprites[i].renderer.sortingOrder = c.defaultBarOrderLayer;
			sprites[i].renderer.sortingLayerID = 0;

		tMesh_level.renderer.sortingLayerID = 0;		
		}
	}
}
