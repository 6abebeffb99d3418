/*
 * Plays visual feedback for a button with Go tweens and tk2d sprites. Action is the click
 * animation: it plays the "click" sound, optionally spins the transform, and, depending on
 * en_animType, scales the transform, tints every sprite in spriteList, or both. While those tweens
 * run, isInAction blocks re-entry until a completion callback clears it. The other public methods
 * swap spriteList[0] between names from buttonSpriteStates (unpressed/pressed) or
 * buttonSpriteIdles (indexed states), and isPressed records which one shows. ShiftSprite,
 * UnShiftSprite and ToggleSprites start an empty tween on this component lasting delayTime; while
 * it exists, further calls return at once.
 */
using UnityEngine;
using System.Collections.Generic;
public class Button_renderer : MonoBehaviour {

	public enum ANIMTYPE
	{
		scaleblink,
		scale,
		blink,
		toggle,
		none
	}
	public ANIMTYPE en_animType;

	[SerializeField]private bool isRotating;
	[SerializeField]private tk2dTextMesh	tMesh_leib;
	
	/// <summary>
	/// Cooldown length for the shift and toggle methods; Button_listener.Awake may overwrite it.
	/// </summary>
	public float delayTime;
	
	/// <summary>
	/// Index 0 is the unpressed sprite name and index 1 the pressed one.
	/// </summary>
	[SerializeField]private List<string> buttonSpriteStates  = new List<string>();
	[SerializeField]private List<string> buttonSpriteIdles = new List<string>();
	[SerializeField]private List<tk2dBaseSprite> spriteList = new List<tk2dBaseSprite>();
	
	[SerializeField]private BoxCollider boxCollider;
	
	private bool isInAction;
	private bool isPressed;
	
	
	private void Start()
	{
		
	}
	
	private void OnEnable()
	{
		switch(en_animType)
		{
			case ANIMTYPE.scale:
			break;
		}
		
	}
	
	
	public void SetLeib(string txt)
	{
		tMesh_leib.text = txt;
		tMesh_leib.maxChars = txt.Length;
	}
	
	private void OnDisable()
	{
		switch(en_animType)
		{
			case ANIMTYPE.scale:
			break;
		}
	}
	
	public void Action()
	{
		if(isInAction)
		{
			return;
		}
		// For none and toggle no tween calls SetActionFalse, so the flag must stay false or Action
		// would be locked for good.
		isInAction = en_animType != ANIMTYPE.none && en_animType != ANIMTYPE.toggle;
		
		GoTweenConfig config = new GoTweenConfig();
		
		SoundManager.PlaySFX("click");
		
		if(isRotating)
		{
			Go.to(this.transform,.5f,new GoTweenConfig().localEulerAngles(new Vector3(0,0,360),false).setEaseType(GoEaseType.SineOut));
		}
		if(en_animType == ANIMTYPE.scale || en_animType == ANIMTYPE.scaleblink)
		{
			ScaleTweenProperty prop = new ScaleTweenProperty(new Vector3(.9f,.9f,.9f),false);
			// PingPong over two iterations scales to 0.9 in 0.1 s and back in another 0.1 s.
			config.setIterations(2,GoLoopType.PingPong).addTweenProperty(prop);
			GoTween tween = new GoTween(this.transform, .1f,config,c=>{SetActionFalse(c);});
			tween.autoRemoveOnComplete = true;
			Go.addTween(tween);
		}
		if(en_animType == ANIMTYPE.blink || en_animType == ANIMTYPE.scaleblink)
		{
			// The onComplete on this shared config clears isInAction once the blink tweens finish.
			config = new GoTweenConfig().setEaseType(GoEaseType.QuadIn)
			.setIterations(2,GoLoopType.PingPong).onComplete(c=>{SetActionFalse(c);})
			.colorProp("color",new Color(.75f,.75f,.75f,1),true);
			
			for(int i =0; i < spriteList.Count; i++)
			{
				// Finishing any running tween on the sprite first keeps blinks from stacking their
				// relative color changes.
				Go.tweensWithTarget(spriteList[i]).ForEach(_obj=>{_obj.complete();});
				GoTween tween = new GoTween(spriteList[i],.1f,config,null);
				tween.autoRemoveOnComplete = true;
				Go.addTween(tween);	
			}
		}
			
	}
	
	public void ChangeSpriteByName(string id)
	{
		spriteList[0].SetSprite(id);
	}
	
	public void ChangeSprite(int id)
	{
		if(buttonSpriteIdles.Count == 0)
		{
			return;
		}
		
		// id indexes the list directly, without a range check.
		spriteList[0].SetSprite(buttonSpriteIdles[id]);
	}
	
	public void ChangeSpriteAndPressID(int id)
	{
		if(buttonSpriteIdles.Count == 0)
		{
			return;
		}
		spriteList[0].SetSprite(buttonSpriteIdles[id]);
		// Any nonzero id counts as pressed.
		if(id == 0)
		{
			isPressed = false;
		}
		else
		{
			isPressed = true;
		}
	}
	
	
	public void MakePressedSprite()
	{
		if(buttonSpriteStates.Count == 0)
		{
			return;
		}
		
		spriteList[0].SetSprite(buttonSpriteStates[1]);
	}
	
	
	public void MakeUnpressedSprite()
	{
		if(buttonSpriteStates.Count == 0)
		{
			return;
		}
		spriteList[0].SetSprite(buttonSpriteStates[0]);
	}
	
	private void SetActionFalse(AbstractGoTween val)
	{
		isInAction = false;
	}
	
	public void ShiftSprite()
	{
		// A tween on this component is the cooldown started below.
		if(Go.tweensWithTarget(this).Count > 0)
		{
			return;
		}
		tk2dBaseSprite targetSprite = spriteList[0];
		
		if(!isPressed)
		{
			spriteList[0].SetSprite(buttonSpriteStates[1]);
			// The second sprite moves 10 units right; UnShiftSprite subtracts the same offset, but
			// does so even when not pressed.
			spriteList[1].transform.localPosition += new Vector3(10,0,0);
			isPressed = true;
		}

		
		if(en_animType == ANIMTYPE.toggle)
		{
			Go.tweensWithTarget(targetSprite).ForEach(i=>
			{
				i.complete();
			});
			
			// A relative scale of -0.2 ping-ponged twice shrinks the sprite by 0.2 and restores it
			// over 0.4 s.
			Go.to(targetSprite,.2f,new GoTweenConfig().vector3Prop("scale",new Vector3(-.2f,-.2f,-.2f),true).setEaseType(GoEaseType.SineIn).setIterations(2,GoLoopType.PingPong));
			// This empty tween changes nothing and only marks the cooldown until delayTime
			// elapses.
			Go.to(this,delayTime,new GoTweenConfig());
		}
	}
	
	
	public void UnShiftSprite()
	{
		if(Go.tweensWithTarget(this).Count > 0)
		{
			return;
		}
		tk2dBaseSprite targetSprite = spriteList[0];
		
		spriteList[0].SetSprite(buttonSpriteStates[0]);
		spriteList[1].transform.localPosition -= new Vector3(10,0,0);
		
		isPressed = false;

		
		if(en_animType == ANIMTYPE.toggle)
		{
			Go.tweensWithTarget(targetSprite).ForEach(i=>
			{
				i.complete();
			});
			
			Go.to(targetSprite,.2f,new GoTweenConfig().vector3Prop("scale",new Vector3(-.2f,-.2f,-.2f),true).setEaseType(GoEaseType.SineIn).setIterations(2,GoLoopType.PingPong));
			Go.to(this,delayTime,new GoTweenConfig());
		}
	}
	

	/// <summary>
	/// Flips between buttonSpriteIdles 0 and 1 using isPressed, so both entries must exist.
	/// </summary>
	public void ToggleSprites()
	{
		if(Go.tweensWithTarget(this).Count > 0)
		{
			return;
		}
		tk2dBaseSprite targetSprite = spriteList[0];
		
		if(!isPressed)
		{
			spriteList[0].SetSprite(buttonSpriteIdles[1]);
			isPressed = true;
		}
		else
		{
			spriteList[0].SetSprite(buttonSpriteIdles[0]);
			isPressed = false;
		}
		
		if(en_animType == ANIMTYPE.toggle)
		{
			Go.tweensWithTarget(targetSprite).ForEach(i=>
			{
				i.complete();
			});
			
			Go.to(targetSprite,.1f,new GoTweenConfig().vector3Prop("scale",new Vector3(-.2f,-.2f,-.2f),true).setEaseType(GoEaseType.SineIn).setIterations(2,GoLoopType.PingPong));
			Go.to(this,delayTime,new GoTweenConfig());
		}	
	}
	
	public void ToggleButton()
	{
		// Unlike the methods above, this scale pulse on the transform has no cooldown or
		// pending-tween check.
		Go.to(this.transform,.2f,new GoTweenConfig().scale(new Vector3(-.2f,-.2f,-.2f),true).setEaseType(GoEaseType.SineIn).setIterations(2,GoLoopType.PingPong));
	}
}
