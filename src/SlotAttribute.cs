/*
 * View for a training slot that shows either an attribute value or a skill's level, price and lock
 * state. OnEnable picks a per-frame click handler by slotType, and Update calls it every frame.
 * Attribute slots animate numbers through the ietiratorValue property. Skill slots are filled by
 * INISKILL and refreshed by IncreaseSkillRender after an upgrade.
 */
using UnityEngine;
using System;
using I2.Loc;

public class SlotAttribute : MonoBehaviour //this just handle the views but wont work with databases
{
    private enum SLOTTYPE : int
    {
        attribute,
        skill
    }

    [SerializeField]
	private SLOTTYPE slotType;

	[SerializeField]
	private tk2dSpriteAnimator blink_item;
	[SerializeField]
	private tk2dSpriteAnimator blink_plus;

	[SerializeField]
	private tk2dTextMesh txt_val;
	[SerializeField]
	private tk2dTextMesh txt_price;


	[SerializeField]
	private BoxCollider bCollider;
	[SerializeField]
	private TrainingInfoBar tipBarHandler;

	[SerializeField]
	private int id;
	[SerializeField]
	private string elementID;
	[SerializeField]
	private tk2dBaseSprite spr_element;
	[SerializeField]
	private GameObject obj_lock;
	[SerializeField]
	private GameObject obj_coin;
	[SerializeField]
	private GameObject obj_button;


	private int _tempVal;
	/// <summary>
	/// Holds the counter that the Go tween drives by reflection in RenderScore.
	/// </summary>
	private int _ietirationValue;
	/// <summary>
	/// Holds the last element pulse, so a new pulse can finish the old one first.
	/// </summary>
	private GoTween gElement;
	/// <summary>
	/// Debounce flag, cleared 0.3s after a hit is accepted.
	/// </summary>
	private bool isClicked = false;

	private SkillData skillData;
	System.Action ClickEvent = delegate() {
	};

    [SerializeField]
    private tk2dTextMesh txt_name;

    void OnEnable()
    {
        if (slotType == SLOTTYPE.attribute)
        {
            ClickEvent = AwaitForTip;
        }
        else
        {
            ClickEvent = AwaitForTipSkill;
        }
    }

    void OnDisable()
    {
    }

	//private
	public void RenderVal (float val)
	{
		// The text keeps the float as given, but tempVal stores it truncated, so 2.7 is shown as
		// "2.7" and stored as 2.
		tempVal = (int)val;
		txt_val.text = val.ToString ();
	}

	//----
	public int tempVal {
		get {
			return _tempVal;
		}
		set {
			_tempVal = value;
		}
	}

	public void SetVal (float val)
	{
		txt_val.text = val.ToString ();
	}
	//----
		
	//--------
	public void IncreaseVal (int val, float baseValue, bool isRelative = false)
	{
		RenderScore (val, (int)baseValue, isRelative);
	}
	//-------
	public int ietiratorValue {
		get {
			return _ietirationValue;
		}
		set {
			_ietirationValue = value;
		}
	}
	
	/// <summary>
	/// Resets the counter to defaultValue and then tweens it over 0.5s to amount, as an offset when
	/// isRelative is true. The text is rewritten on every update, and the label pops to 1.15 scale
	/// and settles back to 1 after 0.52s.
	/// </summary>
	private void RenderScore (int amount, int defaultValue = 0, bool isRelative = false)
	{
		ietiratorValue = defaultValue;
		txt_val.text = ietiratorValue.ToString ();
		// The property is found by the string "ietiratorValue", so renaming the property breaks
		// the tween.
		Go.to (this, 0.5f, new GoTweenConfig ().intProp ("ietiratorValue", amount, isRelative).setEaseType (GoEaseType.Linear).onUpdate (delegate(AbstractGoTween _obj) {
			txt_val.text = ietiratorValue.ToString ();
		}));
		Go.to (txt_val.transform, 0.5f, new GoTweenConfig ().scale (1.15f).setEaseType (GoEaseType.BackOut));
		Go.to (txt_val.transform, 0.4f, new GoTweenConfig ().scale (1f).setEaseType (GoEaseType.BackOut).setDelay (0.52f));
	}


	void Update ()
	{
		ClickEvent ();
	}



	private void AwaitForTip ()
	{
		// GetMouseButton is true on every frame the button is held, so the 0.3s debounce limits a
		// held press to one update per 0.3s.
		if (Input.GetMouseButton(0))
		{
			Ray myRay = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast(myRay, out hit, Mathf.Infinity) && hit.collider == bCollider)
			{
				if (isClicked)
				return;
				isClicked = true;
				Go.Wait(this, 0.3f, delegate(AbstractGoTween obj) {
					isClicked = false;
				});
			
				
				// The localized description is split on '@', and only the second piece is shown,
				// with a fixed markup prefix.
				var rawStr = ScriptLocalization.Get("descr/"+elementID).Split('@');
				MenuLevelUpBook.Instance.RenderDescription("^CFFFFFFFF"+ rawStr[1]);

			if (gElement != null)
			{
					// Finishing the previous pulse first keeps the relative 0.1 scale steps from
					// adding up into growth.
					gElement.complete ();
			}
			
			// Two ping-pong iterations grow the sprite and bring it back to its starting scale.
			gElement = Go.to (spr_element.transform, 0.1f, new GoTweenConfig().scale (0.1f, true).setEaseType( GoEaseType.BackOut).setIterations (2, GoLoopType.PingPong));
			}
		}
	}

	private void AwaitForTipSkill()
	{
		// Reacts only on the press frame and sets just the debounce flag.
		if (Input.GetMouseButtonDown (0))
		{
			Ray myRay = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast(myRay, out hit, Mathf.Infinity) && hit.collider == bCollider)
			{
				if (isClicked)
				return;
				isClicked = true;
				Go.Wait(this, 0.3f, delegate(AbstractGoTween obj) {
					isClicked = false;
				});
			}
		}
	}

	
	public void INISKILL (SkillData skillData)
	{
		this.skillData = skillData;
		spr_element.SetSprite (skillData.skillID);
		if (skillData.skillLevel < this.skillData.maxLevel) {
			txt_val.text = ScriptLocalization.Get("training/level") + " " + skillData.skillLevel;
		} else {
			txt_val.text = ScriptLocalization.Get("training/levelMax");
		}
		txt_price.text = skillData.GetSkillPrice.ToString ();
		
		// A skill locked above the hero level shows the locked text in place of the level and
		// hides the name, price, coin and button.
		if (skillData.unlockLevel > DataController.CurrentData.current_hero.HeroLevel) {
			obj_lock.SetActive (true);
			txt_val.text = ScriptLocalization.Get("training/locked");
			txt_name.gameObject.SetActive (false);
			txt_price.gameObject.SetActive (false);
			obj_coin.SetActive (false);
			obj_button.SetActive (false);
		} else {
			obj_lock.SetActive (false);
			obj_coin.SetActive (true);
			obj_button.SetActive (true);
			txt_name.gameObject.SetActive (true);
			txt_price.gameObject.SetActive (true);
		}
		
		//SKILL MAX
		if (skillData.skillLevel == skillData.maxLevel) {
			obj_coin.SetActive (false);
			obj_button.SetActive (false);
			txt_price.gameObject.SetActive (false);
		} else if (skillData.unlockLevel < DataController.CurrentData.current_hero.HeroLevel) {
			obj_coin.SetActive (true);
			obj_button.SetActive (true);
			txt_price.gameObject.SetActive (true);
		}
        // Sizes the text mesh's character limit to the current name, so the whole name is drawn.
        txt_name.maxChars = txt_name.text.Length;
    }
	
	public void IncreaseSkillRender ()
	{
		if (txt_price != null) {
			txt_price.text = skillData.GetSkillPrice.ToString ();
		}
		// Finishes every tween targeting this slot, such as a running counter, so values jump to
		// their end before the new state is drawn.
		Go.tweensWithTarget (this, false).ForEach (delegate(GoTween _tw) {
			_tw.complete ();
		});
		blink_item.gameObject.SetActive (true);
		// Each blink hides its own object when its animation completes.
		blink_item.SetCompleteEvent (delegate(tk2dSpriteAnimator _anim) {
			blink_item.gameObject.SetActive (false);
		});
		blink_item.Play ();
		blink_plus.gameObject.SetActive (true);
		blink_plus.SetCompleteEvent (delegate(tk2dSpriteAnimator _anim) {
			blink_plus.gameObject.SetActive (false);
		});
		blink_plus.Play ();
		
		if (skillData.skillLevel < skillData.maxLevel) {
			txt_val.text = ScriptLocalization.Get("training/level") + " " + skillData.skillLevel;
			txt_price.gameObject.SetActive (true);
			obj_coin.SetActive (true);
			obj_button.SetActive (true);
		} else {
			txt_val.text = ScriptLocalization.Get("training/levelMax");
			txt_price.gameObject.SetActive (false);
			obj_coin.SetActive (false);
			obj_button.SetActive (false);
		}
	}
	
	public void RenderLevelBan ()
	{
		// Four ping-pong iterations flash the value dark red twice and end on its original colour.
		Go.to (txt_val, 0.25f, new GoTweenConfig ().tk2dColorProp (new Color (0.75f, 0, 0, 1)).setEaseType (GoEaseType.Linear).setIterations (4, GoLoopType.PingPong));
	}
	
	public void ShutDownButton ()
	{
		obj_button.gameObject.SetActive (false);
	}

	public void ActivateButton()
	{
		obj_button.gameObject.SetActive (true);
	}

	public SkillData ReturnSkill ()
	{
		return skillData;
	}
}
