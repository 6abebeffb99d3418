/*
 * Turns tk2dUIItem input events into button actions. OnEnable hooks ClickButton, plus a pressed or
 * unpressed sprite swap for OnDown and OnUp, to the item event chosen by en_clickType, and
 * OnDisable removes the same handlers; the static buttons list holds every enabled instance.
 * ClickButton raises ClickEvent and plays the renderer animation, then, unless blocked, broadcasts
 * actionID through Messenger and raises ActionClick. A latch cleared by RestoreButton after
 * delayTime seconds drops repeated input inside that window.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class Button_listener : MonoBehaviour {
	public enum CLICKTYPE
	{
		OnDown,
		OnUp,
		OnClick,
		OnRelease
	}
	
	public delegate void Callback();
	
	public string SelfID;
	[SerializeField]private bool button_animated;
	[SerializeField]private CLICKTYPE	en_clickType;
	[SerializeField]private tk2dUIItem item;
	[SerializeField]private string actionID;
	
	public static List<Button_listener> buttons = new List<Button_listener>();
	public Button_renderer	btn_renderer;
	[SerializeField]private float delayTime = 0.2f;
	[SerializeField]private Collider	button_collider;
	
	public event Callback ActionClick = delegate {};
	public event Callback ClickEvent = delegate {};
	private bool allowToUse = true;
	
	bool isClicked;
	
    public tk2dUIItem ReturnUI()
	{
		return item;
	}
	private void Awake()
	{
		// The renderer's delayTime is overwritten only when the renderer is found here; one
		// assigned in the inspector keeps its own value.
		if(btn_renderer == null && this.GetComponent<Button_renderer>() != null)
		{
			btn_renderer = this.GetComponent<Button_renderer>();
			btn_renderer.delayTime = delayTime;
		}
		if(item == null)
		{
			item = this.GetComponent<tk2dUIItem>();
		}
	}
	
	public void DisableButton()
	{
		button_collider.enabled = false;
	}
	public void EnableButton()
	{
		button_collider.enabled = true;
	}
	
	private void OnEnable()
	{
	   buttons.Add(this);
		// Each case must subscribe exactly what OnDisable unsubscribes, or handlers would pile up
		// on the item across enable cycles.
		switch(en_clickType)
		{
		case CLICKTYPE.OnDown:
			item.OnDown += ClickButton;
			item.OnDown += PressSpriteDown;
			break;
		case CLICKTYPE.OnUp:
			item.OnUp += ClickButton;
			item.OnUp += PressSpriteUp;
			break;
		case CLICKTYPE.OnClick:
			item.OnDown += ClickButton;
			break;
		case CLICKTYPE.OnRelease:
			item.OnRelease += ClickButton;
			break;
		}
	}
	private void OnDisable()
	{
	   buttons.Remove(this);
		switch(en_clickType)
		{
		case CLICKTYPE.OnDown:
			item.OnDown -= ClickButton;
			item.OnDown -= PressSpriteDown;
			break;
		case CLICKTYPE.OnUp:
			item.OnUp -= ClickButton;
			item.OnUp -= PressSpriteUp;
			break;
		case CLICKTYPE.OnClick:
			item.OnDown -= ClickButton;
			break;
		case CLICKTYPE.OnRelease:
			item.OnRelease -= ClickButton;
			break;
		}
	}
	
	private void PressSpriteUp()
	{
		if(btn_renderer == null)
		{
			return;
		}
		btn_renderer.MakeUnpressedSprite();
	}
	
	private void PressSpriteDown()
	{
		if(btn_renderer == null)
		{
			return;
		}
		btn_renderer.MakePressedSprite();
	}
	
	private void ClickButton()
	{
		// ClickEvent and the animation run before the allowToUse and latch checks, so they fire on
		// every input even while the action is blocked; button_animated requires btn_renderer to
		// be set.
		ClickEvent();
		
		if(button_animated)
		{
			btn_renderer.Action();
		}
		if(!allowToUse)
		{
			return;
		}
		
		if(isClicked)
		{
			return;
		}
		// With delayTime 0.2, a second press 0.1 s later returns above, while one at 0.25 s runs
		// again.
		isClicked = true;
		
		// Broadcasting only registered IDs skips buttons whose actionID has no listener.
		if(Messenger.eventTable.ContainsKey(actionID))
		{
			Messenger.Broadcast(actionID);
		}
		ActionClick();
		this.Invoke("RestoreButton",delayTime);
		
		
	}
	
	private void RestoreButton()
	{
	isClicked = false;
	}
	
	/// <summary>
	/// Index 0 of the renderer's idle sprites means usable and index 1 means blocked; ChangeSprite
	/// does nothing if that list is empty.
	/// </summary>
	public void SetAllowence(bool val)
	{
		allowToUse = val;
		
		if(allowToUse)
		{
			btn_renderer.ChangeSprite(0);
		}
		else
		{
			btn_renderer.ChangeSprite(1);
		}
	}
	
}
