/*
 * Runs the blacksmith timing minigame. A pointer swings between -260 and 260 while a green zone,
 * with a sweet spot inside it, shrinks on a random position. After a 3-2-1 countdown, each Space
 * press checks the pointer. A sweet-spot hit pays extra, a green hit pays gold, and a miss ends
 * the game. Every hit restarts the zone and may raise the difficulty tier held in modifier.
 * GameOver writes hits and gold to the BlackSmithFloor, may raise its level, saves it, then closes
 * and destroys the menu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using I2.Loc;
using System;

public class BlackSmithMiniGameBar : MonoBehaviour
{
	/// <summary>
	/// These three values are driven by Go floatProp tweens by property name, and LateUpdate
	/// applies them to the sprites.
	/// </summary>
	[HideInInspector]
	public float gr_size{get;set;}
	[HideInInspector]
	public float sw_size{get;set;}
	[HideInInspector]
	public float pointerPosition{get;set;}
	struct reward
	{
		public string picID;
		public string priceText;

		public reward(string priceText,string picID)
		{
			this.picID=picID;
			this.priceText=priceText;
		}
	}
	enum Ranks{Apprentice,Artisan,Master}
	[SerializeField]
	tk2dTextMesh tmesh_mod, tmesh_hits,tmesh_info;
	[SerializeField]
	tk2dBaseSprite spr_back;
	[SerializeField]
	Transform transform_pointer,transform_menu;
	[SerializeField]
	tk2dSlicedSprite bar_green,bar_sweetSpot;
	[SerializeField]
	tk2dTextMesh tmesh_counter;
	[SerializeField]
	Animator anim_blacksmith;
	/// <summary>
	/// Tables indexed by modifier (1 to 5; index 0 unused): green and sweet-spot start widths,
	/// shrink duration, pointer speed and the hit count needed to leave that tier.
	/// </summary>
	float[] startSizeGr=new float[]{0,120,90,70,60,50};
	float[] startSizeSw=new float[]{0f,10f,5f,5f,5f,5f};
	/// <summary>
	/// Input is a no-op until the countdown ends, and GameOver resets it.
	/// </summary>
	Action<float> ControllerInputAction=(a)=>{};
	float[] timeScale=new float[]{0, 10f,9f,8f,7f,6f};
	float[] pointerSpeed=new float[]{0, 2.1f,2.3f,2.5f,3f,3.2f};
	int[] modLevelUp=new int[]{0,5,15,30,50,75};
	string[] sfx_gs=new string[]{"hammer_anvil_coin_01","hammer_anvil_coin_02"};
	string sfx_ss="hammer_anvil_coin_03";
	string[] sfx_missgs=new string[]{"hammer_anvil_01","hammer_anvil_02","hammer_anvil_03"};
	BlackSmithFloor floor;
	GoTween pointTween;
	int rewardSum;
	Ranks _ranks;
	bool allowToTap=true;
	int modifier=1;
	int hits;

	void Start ()
	{
		Go.to (spr_back,.5f,new GoTweenConfig().colorProp("color",new Color(0,0,0,.7f)).setEaseType(GoEaseType.SineOut),true);
		Go.to(transform_menu,.4f,new GoTweenConfig().scale(1f).setEaseType(GoEaseType.BackOut).setDelay(.35f),true);
		// The floor spec supplies reward values, level and level-up thresholds, and receives the
		// results.
		floor = CustomFloorSpec.allFloorSpecs.Find (f => f.id == "BlackSmithFloorEvent") as BlackSmithFloor;
		tmesh_info.text=ScriptLocalization.Get("descr/descr_blacksmithInfoPC").ReturnStringColored(HEXCOLORBASE.dark);
		tmesh_info.color=new Color(1f,1f,1f,0f);
		tmesh_counter.gameObject.SetActive (false);
		bar_green.gameObject.SetActive (false);
		bar_sweetSpot.gameObject.SetActive (false);
		pointerPosition=-260;
		RenderInfos ();
		StartCoroutine (StartCounting ());
	}

	IEnumerator StartCounting()
	{
		yield return new WaitForSeconds(.65f);
		string[] vals=new string[]{"3","2","1",ScriptLocalization.Get("descr/descr_blacksmithInfoStart")};
		tmesh_counter.text=vals[0];
		tmesh_counter.gameObject.SetActive(true);
		for(int i=0;i<4;i++)
		{
			tmesh_counter.text=vals[i];
			Go.to(tmesh_counter.transform,.15f,new GoTweenConfig().scale(.2f,true).setEaseType(GoEaseType.SineOut).setIterations(2,GoLoopType.PingPong),true);
			yield return new WaitForSeconds(.5f);
		}
		// Input goes live only now, together with the endless ping-pong pointer tween (id 100),
		// whose 2 s sweeps from -260 to 260.
		ControllerInputAction=HandleControlPC;
		tmesh_counter.gameObject.SetActive(false);
		bar_green.gameObject.SetActive(true);
		bar_sweetSpot.gameObject.SetActive(true);
		tmesh_info.color=new Color(1f,1f,1f,1f);
		pointTween = Go.to (this, 2f, new GoTweenConfig ().floatProp ("pointerPosition", 260f).setEaseType (GoEaseType.Linear).setId (100).setIterations (-1, GoLoopType.PingPong), true);
		Go.to(tmesh_info.transform,.15f,new GoTweenConfig().scale(.2f,true).setEaseType(GoEaseType.SineOut).setIterations(2,GoLoopType.PingPong),true);
		SetBar ();
	}

	void SetBar()
	{
		// Any unfinished shrink tweens (id 200) are completed first, so they cannot keep writing
		// sizes over the new ones.
		if (Go.tweensWithId (200)!=null)
			Go.tweensWithId (200).ForEach ((tw) => {tw.complete ();});
		gr_size=startSizeGr[modifier];
		sw_size=startSizeSw [modifier];
		float pos=ChooseRandomPos(startSizeGr[modifier]);
		bar_green.transform.localPosition=new Vector3(pos,-30.5f,1.015f);
		// Over timeScale seconds the green width shrinks linearly to 10 and the sweet spot to 1.
		// At tier 1, green goes from 120 to 10 in 10 s.
		Go.to (this, timeScale[modifier], new GoTweenConfig ().floatProp ("gr_size", 10f).setEaseType(GoEaseType.Linear).setId(200), true);
		Go.to (this, timeScale[modifier], new GoTweenConfig ().floatProp ("sw_size", 1f).setEaseType(GoEaseType.Linear).setId(200), true);
	}

	void Update()
	{
		// allowToTap is false for 0.21 s after a hit, which blocks a second press during the
		// bounce.
		if(allowToTap)
		ControllerInputAction (pointerPosition);
	}
	void LateUpdate()
	{
		bar_green.dimensions = new Vector2 (gr_size, 50);
		bar_sweetSpot.dimensions = new Vector2 (sw_size, 50);
		transform_pointer.position=new Vector3(pointerPosition,transform_pointer.position.y,transform_pointer.position.z);
	}

	void HandleControlPC(float p)
	{
		if (Input.GetKeyDown (KeyCode.Space))
		{
			// The sweet spot is checked first, so a press inside it never counts as a plain green
			// hit.
			if(checkSweetSpot(p))
			{
				SoundManager.PlaySFX (sfx_ss);
				GiveReward(true);
			}
			else if(checkGreenSpot(p))
			{
				SoundManager.PlaySFX (sfx_gs[UnityEngine.Random.Range(0,sfx_gs.Length)]);
				GiveReward(false);
			}
			else
			{
				SoundManager.PlaySFX (sfx_missgs[UnityEngine.Random.Range(0,sfx_missgs.Length)]);
				GameOver();
			}
		}
	}

	void HandleControlMobile(float p)
	{
		if (Input.GetMouseButtonDown (0))
		{
			if(checkSweetSpot(p))
				GiveReward(true);
			else if(checkGreenSpot(p))
				GiveReward(false);
			else
				GameOver();
		}
	}

	void GiveReward(bool isDoubled)
	{
		// Base gold is modLevel at the floor's level, rounded up.
		int rew=Mathf.CeilToInt(1f*floor.modLevel[floor.level]);
		reward rr=new reward(rew.ToString(),"ico_gold");
		if (!isDoubled)
		{
			ObjectHero.Instance.Gold_VALUE+=rew;
			rewardSum+=rew;
		}
		else
		{
			// A sweet-spot hit adds 40% rounded up, e.g. 10 becomes 14. With 0.5% chance it gives
			// a red crystal instead of gold.
			rew+=Mathf.CeilToInt(rew*.4f);
			if(UnityEngine.Random.value<=.005f)
			{
				var ii=AdvanceSingleton<GlobalController>.Instance.ReturnNewItem("RedCrystall");
				rr=new reward(string.Empty,ii.picID);
				ii.GlobalAction();
			}
			else
				if(UnityEngine.Random.value<=-1f)
			{
				var itemsStone=new string[]{"item_Stone_Sharp","item_Stone_Poison","item_Stone_ice","item_Stone_Lighting","item_Stone_Fire"};
				int index=UnityEngine.Random.Range(0,5);
				switch(index)
				{
				case 0:
					GameController.Instance.TryAddItemToInvetory("StoneSharp");
					break;
				case 1:
					GameController.Instance.TryAddItemToInvetory("StonePoison");
					break;
				case 2:
					GameController.Instance.TryAddItemToInvetory("StoneIce");
					break;
				case 3:
					GameController.Instance.TryAddItemToInvetory("StoneShock");
					break;
				case 4:
					GameController.Instance.TryAddItemToInvetory("StoneFire");
					break;
				}
				rr=new reward(string.Empty,itemsStone[index]);
			}
			else
			{
				rr=new reward(rew.ToString(),"ico_gold");
				ObjectHero.Instance.Gold_VALUE+=rew;
				SoundManager.PlaySFX("ccs1");
				rewardSum+=rew;
			}
		}
		// A pooled popup 150 units above the pointer shows the amount or item icon.
		Transform tr=PathologicalGames.PoolManager.Pools["Objects"].Spawn("ResourceAnvil");
		tr.position=transform_pointer.position+new Vector3(0,150,0);
		tr.GetComponent<BlackSmithFader>().INI(rr.priceText,rr.picID);
		IncreaseHits();
	}

	void GameOver()
	{
		ControllerInputAction=(a)=>{};
		// Completing tweens 200 and 100 stops the shrinking and the pointer swing.
		if (Go.tweensWithId (200)!=null)
			Go.tweensWithId (200).ForEach ((tw) => {tw.complete ();});
		if (Go.tweensWithId (100)!=null)
			Go.tweensWithId (100).ForEach ((tw) => {tw.complete ();});

		floor.hitsMade=hits;
		floor.maxGoldEarned+=rewardSum;
		// Level 4 is the cap. Otherwise reaching the hit threshold raises the level and queues a
		// rank congratulation 0.5 s later.
		if(floor.level!=4 && hits>=floor.levelUpSum[floor.level])
		{
			floor.level++;
			_ranks=(Ranks)floor.level;
			var text=ScriptLocalization.Get("Blacksmith/"+_ranks.ToString());
			var txt=ScriptLocalization.Get("Dialogs/BlacksmithQuote2");
			string msg=txt.Replace("#val",text);
			Go.Wait(MiniGameBlackSmith.Instance,.5f,obj=>MiniGameBlackSmith.Instance.Congratulate(msg));
		}
		floor.SaveData();
		Go.to (spr_back,.25f,new GoTweenConfig().colorProp("color",new Color(0,0,0,-.7f),true).setEaseType(GoEaseType.SineOut),true);
		Go.to(transform_menu,.25f,new GoTweenConfig().scale(0).setEaseType(GoEaseType.BackOut),true);
		// The object is destroyed after the 0.25 s close-out tweens finish.
		Go.Wait (this.gameObject, .3f, (obj) => {
			Destroy (this.gameObject);
		});
	}

	void IncreaseHits()
	{
		hits++;
		allowToTap = false;
		if (pointTween!=null)
		{
			pointTween.pause();
			Go.to(transform_pointer,.1f,new GoTweenConfig().position(new Vector3(0,15,0),true).setEaseType(GoEaseType.SineInOut).setIterations(2,GoLoopType.PingPong),true);
			Go.Wait(this,.21f,(obj)=>{pointTween.play();});
		}
		Go.Wait (this, .21f, (obj) => {SetBar ();});
		Go.Wait (this, .21f, (obj) => {allowToTap = true;});
		// Tier 5 is the last, so no further speed-up is checked.
		if (modifier == 5) {RenderInfos();return;}
				if (hits >= modLevelUp[modifier])
				{
					modifier++;
					// Speeds up the running pointer tween via its timeScale, e.g. after 5 hits
					// tier 2 runs it at 2.3×.
					Go.tweensWithId (100).ForEach ((t) => {t.timeScale = pointerSpeed[modifier];});
				}
		RenderInfos ();
	}

	bool checkGreenSpot(float p)
	{
		// Half-open interval [left, right) around the bar's world x. The pointer x is compared in
		// the same world space.
		float leftEdge = bar_green.transform.position.x - gr_size * .5f;
		float rightEdge = bar_green.transform.position.x + gr_size * .5f;
		if (p >= leftEdge && p < rightEdge)
		{
			anim_blacksmith.SetTrigger("hit2");
			return true;
		}
		return false;
	}

	bool checkSweetSpot(float p)
	{
		float leftEdge = bar_sweetSpot.transform.position.x - sw_size * .5f;
		float rightEdge = bar_sweetSpot.transform.position.x + sw_size * .5f;
		if (p >= leftEdge && p < rightEdge)
		{
			anim_blacksmith.SetTrigger("hit1");
			return true;
		}
		return false;
	}

	float ChooseRandomPos(float size)
	{
		// Keeps the whole bar inside the track: for size 120 the centre falls between -200 and
		// 200.
		return -260+UnityEngine.Random.Range((size/2),520-(size/2));
	}

	void RenderInfos()
	{
		// The multiplier label shows the floor level plus one, not the current tier.
		tmesh_mod.text="X"+(floor.level+1);
		tmesh_hits.text=ScriptLocalization.Get("descr/descr_blacksmithInfoHits")+" "+hits;
	}
}
