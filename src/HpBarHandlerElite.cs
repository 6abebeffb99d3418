/*
 * Elite monster HP bar drawn as one sliced sprite whose width scales with the HP fraction. INI
 * pops the bar in and fills it. RefreshBar and RenderHP turn an HP value into a fraction of
 * baseValue_hp, and UpdateBar tweens the width.
 */
using System;
using UnityEngine;

public class HpBarHandlerElite : HpBarBase 
{
	[SerializeField]private tk2dTextMesh tMesh_name;
	[SerializeField]private tk2dSlicedSprite sprite_clip_red;
	[SerializeField]private tk2dBaseSprite sprite_clip_bg;
	private GoTween goBarRed;
	private GoTween goBarYellow;
	/// <summary>
	/// Full bar width in sprite units; the HP fraction multiplies it.
	/// </summary>
	private float baseLength = 356;

	public override void SetName (string nameID)
	{
		// Keeps the localized text before the first '#', so "Ogre#x" shows "Ogre". maxChars is set
		// to the text length so the whole name is drawn.
		string name = I2.Loc.ScriptLocalization.Get ("enemies/" + nameID).Split('#')[0];

		tMesh_name.text = name;
		tMesh_name.maxChars = tMesh_name.text.Length;

		Go.to (tMesh_name, 0.2f, new GoTweenConfig ().colorProp ("color", new Color (1, 1, 1, 1), false).setEaseType (GoEaseType.SineOut).setDelay (0.4f));
	}

	public override void SetPosition (float extraY = 0)
	{
		transform.position += new Vector3 (0, extraY,0);
	}

	/// <summary>
	/// Squashes y scale to 0 and tweens it back to 1 with BackOut; of the parameters only
	/// baseValue_hp is used, and the bar starts full.
	/// </summary>
	public override void INI(float baseValue_hp, float baseValue_at, MONSTERTYPE type, ELEMENT elem = 0)
	{
		transform.localScale = new Vector3 (transform.localScale.x, 0, transform.localScale.z);
		Go.to (transform, 0.2f, new GoTweenConfig ().scale(1, false).setEaseType (GoEaseType.BackOut));
		
		this.baseValue_hp = baseValue_hp;
		UpdateBar (1);
	}

	void OnEnable()
	{
	}

	void OnDisable()
	{
	}

	/// <summary>
	/// All three parts share the given layer and sit 5 above the given order.
	/// </summary>
	public override void ChangeLayer (int layerID, int layerOrder)
	{
		tMesh_name.renderer.sortingLayerID = layerID;
		tMesh_name.SortingOrder = layerOrder + 5;

		sprite_clip_bg.renderer.sortingLayerID = layerID;
		sprite_clip_bg.SortingOrder = layerOrder + 5;

		sprite_clip_red.renderer.sortingLayerID = layerID;
		sprite_clip_red.SortingOrder = layerOrder + 5;
	}

	public override void RefreshBar(float atValue, float hpValue)
	{
		// At exactly base HP the bar is left as it is.
		if (hpValue != baseValue_hp)
			UpdateBar (hpValue / (float)baseValue_hp);
	}

	public override void RenderHP(float val)
	{
		UpdateBar (val/ (float)baseValue_hp);
	}

	void UpdateBar(float curVal)
	{
		// For example, 0.25 of 356 gives 89 units, with the height fixed at 33.4. The previous
		// tween is paused so the latest width wins.
		float length = baseLength * curVal;

		if (goBarRed != null)
			goBarRed.pause ();

		goBarRed = Go.to (sprite_clip_red, 0.2f, new GoTweenConfig ().vector2Prop ("dimensions", new Vector2 (length, 33.4f), false).setEaseType (GoEaseType.SineOut));


	}

	
	public override void SetLayerAbove()
	{

	}

	public override void SetLayerBelow()
	{

	}
}
