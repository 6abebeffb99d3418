/*
 * Drives the hero's on-screen panel: the health bar and number, gold and meat counters, morale
 * icon, floor label, and the bag and book icons that tween into and out of view. Other code
 * reaches it through the lazily found `use` singleton. OnEnable subscribes to three Messenger
 * events and picks the PC or mobile layout, and Start hooks boss scene events that block the hero
 * description while a boss scene runs. INI and INIBAR subscribe RenderMorale to hero morale
 * changes, and INIBAR also spawns a class-specific bar. Most visual changes are Go tweens, so
 * several methods complete or kill an earlier tween before starting a new one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;
using System;

public class HeroGui : MonoBehaviour
{

	/// <summary>
	/// Cached instance behind `use`.
	/// </summary>
	private static HeroGui _use;

	[SerializeField] private GameObject
		obj_guiMobile;

	[SerializeField] private GameObject
		obj_guiPC;

	[SerializeField] public GameObject
		obj_spellsArea;

	[SerializeField] private List<tk2dBaseSprite>
		topGui_sprites;

	[SerializeField] private tk2dTextMesh
		tmesh_floor;

	[SerializeField] private tk2dTextMesh
		tmesh_hp,
		tmesh_sh,
		tmesh_meat,
		tmesh_gold;

	[SerializeField] private tk2dClippedSprite
		bar_hp;

	[SerializeField] private Transform
		_hp;

	[SerializeField] private Transform
		hero_barsTransform;

	[SerializeField] public Transform
		hero_book;

	[SerializeField] public Transform
		hero_bag;

	public Transform
		hero_place,
		hero_bar;

	/// <summary>
	/// Local Y that ShowHeroGui and ShowStats move the bars container to.
	/// </summary>
	private float POSY_HPBAR = -255f;

	/// <summary>
	/// Last health value shown. INI seeds it with the maximum, and RenderValue moves it to the
	/// current value.
	/// </summary>
	public float
		hpValLast,
		shValLast;

	[SerializeField] private tk2dBaseSprite
		spr_morale;

	private GoTween
		MoraleTween;

	public bool
		isBookLocked = false;

	private GoTween
		GoCoinTween;

	/// <summary>
	/// Debounce flag for hero clicks, cleared by Go.Wait 0.2 s after being set.
	/// </summary>
	private bool
		clicked = false;

	private GoTween
		BookBlinkTw;

	[SerializeField] private List<GameObject>
		objs_shadows;

	/// <summary>
	/// Cleared by the boss StartEvent and set again by FinishEvent; Update opens the description
	/// menu only while it is true.
	/// </summary>
	private bool
		isDescriptionAllowed = true;

	/// <summary>
	/// Finds the component on the scene object named skillGuiHandler on first read and caches it,
	/// so later reads skip the search. Unity's == null treats a destroyed object as null, so the
	/// lookup repeats after the cached component is destroyed.
	/// </summary>
	public static HeroGui use
	{ 
		get { 
			if (_use == null) {
				_use = GameObject.Find ("skillGuiHandler").GetComponent<HeroGui> ();
			}
			return _use;
		}
	}

	void Awake ()
	{
	}

	void OnEnable ()
	{
		Messenger.AddListener ("event_showCurrentMorale", event_showCurrentMorale);
		Messenger.AddListener ("event_sparkGold", event_sparkGold);
		Messenger.AddListener ("event_sparkMeat", event_sparkMeat);

		if (GlobalController.Instance.isAlternativeGui) {
			obj_guiPC.SetActive (true);
			obj_guiMobile.SetActive (false);

		} else {
			obj_guiPC.SetActive (false);
			obj_guiMobile.SetActive (true);
		}
	}

	void OnDisable ()
	{
		Messenger.RemoveListener ("event_showCurrentMorale", event_showCurrentMorale);
		Messenger.RemoveListener ("event_sparkGold", event_sparkGold);
		Messenger.RemoveListener ("event_sparkMeat", event_sparkMeat);
		SceneManagerBoss.StartEvent -= DissalowDescription;
	}

	void event_sparkGold ()
	{
		// Spawns at a fixed world point at z -10, near the gold counter area rather than at the
		// counter's transform.
		PoolManager.Pools ["pool_fx"].Spawn ("efx_coinSparks", new Vector3 (-285f, 536f, -10), Quaternion.identity);
	}

	void event_sparkMeat ()
	{
		PoolManager.Pools ["pool_fx"].Spawn ("efx_meatSparks", new Vector3 (-142f, 536f, -10), Quaternion.identity);
	}

	void event_showCurrentMorale ()
	{
		Hashtable table = new Hashtable ();
		// Passes the current morale to the tip menu under the key "morale".
		table.Add ("morale", ObjectHero.Instance.HeroMorale);
		GlobalController.Instance.AddMenu ("tip_currentMorale", table, true, "Menus");
	}

	public void InitializeSkillsGui ()
	{
		ControllerSkills.Instance.INITIALIZE ();
	}

	public void ChangeBagType (int size)
	{
		if (size == 0) {
			hero_bag.GetComponent<tk2dBaseSprite> ().SetSprite ("bag1");

		} else if (size == 1) {
			hero_bag.GetComponent<tk2dBaseSprite> ().SetSprite ("bag2");
		} else if (size == 2) {
			hero_bag.GetComponent<tk2dBaseSprite> ().SetSprite ("bag3");
		}
	}

	public void DisableMask ()
	{
		// DisableMask and EnableMask shift the bag's z by 150 in opposite directions. They must be
		// called in pairs, or the offset builds up; two DisableMask calls leave the bag 300
		// further back.
		hero_bag.transform.position += new Vector3 (0f, 0f, 150f);
	}

	public void EnableMask ()
	{
		hero_bag.transform.position -= new Vector3 (0f, 0f, 150f);
	}

	#region INITIALIZE

	void Start ()
	{
		// Hooks the boss scene events that toggle isDescriptionAllowed.
		SceneManagerBoss.StartEvent += DissalowDescription;
		SceneManagerBoss.FinishEvent += AllowDescription;
	}

	public void DissalowDescription ()
	{
		isDescriptionAllowed = false;
	}

	public void AllowDescription ()
	{
		isDescriptionAllowed = true;
	}

	public void INIBAR ()
	{
		// Subscribes RenderMorale, as INI also does.
		ObjectHero.Instance.HeroMoraleChangeDel += RenderMorale;

		// The child path Hero/chargeParent must exist under this object, or the .transform access
		// throws.
		Transform parentTransform = transform.FindChild ("Hero/chargeParent").transform;

		parentTransform.transform.localPosition = new Vector3 (0f, -290f, 0f);

		// Each of the four handled classes loads its own bar prefab. Any other class gets no bar,
		// and hero_bar keeps whatever it held before.
		switch (DataController.CurrentData.current_hero.heroclass) {
			case HEROCLASS.Paladin: {
				// The bar is created at a world position and then parented through
				// Transform.parent, which keeps its world position. Its local position is
				// therefore the offset from the parent, not (0, -665, 0).
				GameObject holyBar = (GameObject)Instantiate (Resources.Load ("bar_paladin"), new Vector3 (0f, -665f, 0f), Quaternion.identity);
				hero_bar = holyBar.transform;		
				hero_bar.parent = parentTransform;

				break;
			}

			case HEROCLASS.Vampire: {
				GameObject blackBar = (GameObject)Instantiate (Resources.Load ("bar_vampire"), new Vector3 (0f, -665f, 0f), Quaternion.identity);
				hero_bar = blackBar.transform;
				hero_bar.parent = parentTransform;

				break;
			}

			case HEROCLASS.Witch: {
				GameObject greenBar = (GameObject)Instantiate (Resources.Load ("bar_witch"), new Vector3 (0f, -665f, 0f), Quaternion.identity);
				hero_bar = greenBar.transform;
				hero_bar.parent = parentTransform;

				break;
			}

			case HEROCLASS.Bard: {
				GameObject songBar = (GameObject)Instantiate (Resources.Load ("bar_bard"), new Vector3 (0f, -665f, 0f), Quaternion.identity);
				hero_bar = songBar.transform;
				hero_bar.parent = parentTransform;

				break;
			}
		}

	}

	public void INI ()
	{
		// Starts hpValLast at the maximum health (adjusted base), so the first RenderValue works
		// from a full bar.
		hpValLast = DataController.CurrentData.current_hero.hVals ["HP"].adjustedBaseValue;

		ObjectHero.Instance.HeroMoraleChangeDel += RenderMorale;
	}

	void RenderMorale (int val)
	{
		// Completes any running flash first, so two quick morale changes do not leave the sprite
		// stuck at a half-brightened colour.
		if (MoraleTween != null) {
			MoraleTween.complete ();
		}

		// A relative colour tween adds 1 to each RGB channel and 0 to alpha over 0.2 s. PingPong
		// with 2 iterations then returns it, for 0.4 s in all.
		MoraleTween = Go.to (spr_morale, 0.2f, new GoTweenConfig ().colorProp ("color", new Color (1f, 1f, 1f, 0f), true).setEaseType (GoEaseType.SineInOut).setIterations (2, GoLoopType.PingPong), true);

		// The sprite swap is delayed 0.1 s so it lands while the flash hides it.
		StartCoroutine (coEndRenderMorale (val));
	}

	IEnumerator coEndRenderMorale (int val)
	{
		yield return new WaitForSeconds (0.1f);

		// Values 0 to 4 map from poor to great; any other value keeps the current sprite.
		if (val == 0) {
			spr_morale.SetSprite ("morale_poor");
		} else if (val == 1) {
			spr_morale.SetSprite ("morale_weak");
		} else if (val == 2) {
			spr_morale.SetSprite ("morale_normal");
		} else if (val == 3) {
			spr_morale.SetSprite ("morale_good");
		} else if (val == 4) {
			spr_morale.SetSprite ("morale_great");
		}
	}

	public void RenderFloor (DUNGEONFLOORTYPE floorType)
	{
		// A relative colour tween lowers alpha by 1 over 0.5 s and then ping-pongs back. The text
		// is rewritten when an iteration ends, so the first change happens while the label is
		// faded out.
		Go.to (tmesh_floor, 0.5f, new GoTweenConfig ().colorProp ("color", new Color (0f, 0f, 0f, -1f), true).setEaseType (GoEaseType.SineInOut).setIterations (2, GoLoopType.PingPong).onIterationEnd ((_obj) => {
			RenderFloorHandler (floorType);
		}), true);
	}

	void RenderFloorHandler (DUNGEONFLOORTYPE floorType)
	{
		// Normal, tutorial, custom and grave floors show the localized floor word plus the floor
		// number. Boss and bigBoss show the boss word, tavern shows its own key, and any other
		// type leaves the text as it is.
		if (floorType == DUNGEONFLOORTYPE.normal) {
			tmesh_floor.text = I2.Loc.ScriptLocalization.Get ("words/words_floor", false) + " " + DungeonLevel.Instance.currentFloor;
		} else if (floorType == DUNGEONFLOORTYPE.tavern) {
			tmesh_floor.text = I2.Loc.ScriptLocalization.Get ("hideout/leib", false);
		} else if (floorType == DUNGEONFLOORTYPE.boss) {
			tmesh_floor.text = I2.Loc.ScriptLocalization.Get ("words/words_boss", false);
		} else if (floorType == DUNGEONFLOORTYPE.tutorial) {
			tmesh_floor.text = I2.Loc.ScriptLocalization.Get ("words/words_floor", false) + " " + DungeonLevel.Instance.currentFloor;
		} else if (floorType == DUNGEONFLOORTYPE.custom) {
			tmesh_floor.text = I2.Loc.ScriptLocalization.Get ("words/words_floor", false) + " " + DungeonLevel.Instance.currentFloor;
		} else if (floorType == DUNGEONFLOORTYPE.grave) {
			tmesh_floor.text = I2.Loc.ScriptLocalization.Get ("words/words_floor", false) + " " + DungeonLevel.Instance.currentFloor;
		} else if (floorType == DUNGEONFLOORTYPE.bigBoss) {
			tmesh_floor.text = I2.Loc.ScriptLocalization.Get ("words/words_boss", false);
		}
	}

	public void LockBook ()
	{
		// While the hero has the Silence status, the book is neither locked nor unlocked, so
		// isBookLocked keeps its previous value.
		if (ObjectHero.Instance.ReturnObjectData ().EffectStatusList.Contains (MODIFIERTYPE.Silence) == true) {
			return;
		}
	
		isBookLocked = true;

		tk2dSpriteAnimator chain = hero_book.GetComponentInChildren<tk2dSpriteAnimator> ();
		// Makes the chain sprite opaque white before it plays, since UnlockBook leaves it fully
		// transparent.
		if (chain != null) {
			chain.GetComponent<tk2dBaseSprite> ().color = new Color (1f, 1f, 1f, 1f);
			chain.Play ("AnimationBookLock");
			SoundManager.PlaySFX ("book_chain");
		}
	}

	public void UnlockBook ()
	{
		if (ObjectHero.Instance.ReturnObjectData ().EffectStatusList.Contains (MODIFIERTYPE.Silence) == true) {
			return;
		}

		// Unlocking is also refused while the dungeon events list holds an icon with ID
		// dEvent_antiMage, and when the book is not locked.
		if (DungeonEventsManager.Instance.icons.Find (ic => ic.ID == "dEvent_antiMage") != null) {
			return;
		}

		if (isBookLocked == false) {
			return;
		}

		isBookLocked = false;

		tk2dSpriteAnimator animated = hero_book.GetComponentInChildren<tk2dSpriteAnimator> ();
		if (animated != null) {
			animated.GetComponent<tk2dBaseSprite> ().color = new Color (1f, 1f, 1f, 1f);
			animated.Play ("AnimationUnlockBook");
			// When the unlock animation finishes, this handler replaces the whole
			// AnimationCompleted delegate with an empty one. That drops this handler and any
			// others, so it runs once, and then it hides the chain by making it transparent.
			animated.AnimationCompleted += ((sp, ani) => {
				animated.AnimationCompleted = (a, b) => {};
				animated.GetComponent<tk2dBaseSprite> ().color = new Color (0f, 0f, 0f, 0f);
			});
		}
	}

	#endregion

	#region RENDER
	/// <summary>
	/// Only id 0 (health) does anything here; id 1 is accepted and ignored.
	/// </summary>
	public void RenderValue (int id, Vital v)
	{
		if (id == 0) {
			// The clip rect width is the fraction of health left. For example, 30 of 120 tweens
			// the bar's visible width to 0.25 over 0.2 s.
			float ratio = v.CurrentValue / v.adjustedBaseValue;

			Go.to (bar_hp, 0.2f, new GoTweenConfig ().rectProp ("ClipRect", new Rect (0f, 0f, ratio, 1f), false).setEaseType (GoEaseType.Linear), true);

			// Adding the difference leaves hpValLast equal to CurrentValue.
			float valDif = v.CurrentValue - hpValLast;
			// The text truncates toward zero, so 12.7 shows as 12.
			int val = (int)v.CurrentValue;
			hpValLast += valDif;

			tmesh_hp.text = (val).ToString ();
			
		} else if (id == 1) {
		}
	}

	/// <summary>
	/// Id 1 updates gold with three-digit zero padding; id 2 updates meat with two-digit padding.
	/// </summary>
	public void RenderValue (int id, int val, bool bigger = false)
	{	
		if (id == 1) {
			string text = string.Empty;

			// For example, 7 gives "007", 42 gives "042", and 1234 stays "1234".
			if (val < 10) {
				text = "00" + val;
			} else if (val < 100) {
				text = "0" + val;
			} else {
				text = val.ToString ();
			}
						
			tmesh_gold.text = text;
						
			// Completes the previous pop, so rapid gold changes do not stack scale tweens.
			if (GoCoinTween != null) {
				GoCoinTween.complete ();
			}

			// Scales to an absolute 0.9 and back in 0.2 s.
			GoCoinTween = Go.to (tmesh_gold, 0.1f, new GoTweenConfig ().vector3Prop ("scale", new Vector3 (0.9f, 0.9f, 0.9f), false).setEaseType (GoEaseType.SineInOut).setIterations (2, GoLoopType.PingPong), true);

			if (bigger == true) {
				PoolManager.Pools ["pool_fx"].Spawn ("eff_sparkGold", tmesh_gold.transform.position - new Vector3 (0f, 0f, 0f), Quaternion.identity);
			}
						
		} else if (id == 2) {
			string text = string.Empty;
			
			// For example, 5 gives "05" and 12 gives "12".
			if (val < 10) {
				text = "0" + val;
			} else {
				text = val.ToString ();
			}
			
			tmesh_meat.text = text;


			// At 1 meat or less, the counter pulses red without end (iterations -1). Above 1,
			// every tween on the counter is killed, which stops the pulse, and the colour fades
			// back to white.
			if (val <= 1) {
				Go.to (tmesh_meat, 0.3f, new GoTweenConfig ().colorProp ("color", GlobalController.ColorRedRGB, false).setEaseType (GoEaseType.SineInOut).setIterations (-1, GoLoopType.PingPong), true);
			} else {
				Go.killAllTweensWithTarget (tmesh_meat);
				Go.to (tmesh_meat, 0.1f, new GoTweenConfig ().colorProp ("color", GlobalController.ColorWhiteRGB, false).setEaseType (GoEaseType.SineOut), true);
			}

			// A relative -0.1 scale pop on every meat update, whichever colour branch ran.
			Go.to (tmesh_meat, 0.1f, new GoTweenConfig ().vector3Prop ("scale", new Vector3 (-0.1f, -0.1f, -0.1f), true).setEaseType (GoEaseType.SineInOut).setIterations (2, GoLoopType.PingPong), true);
		}
	}

	#endregion

	#region RETURN

	public void ShowHeroGui ()
	{
		// The colour tweens are relative and add 1 to alpha. Positions are absolute: bag at x
		// -222, book at x 222, and bars at POSY_HPBAR.
		Go.to (hero_bag.GetComponent<tk2dBaseSprite> (), 0.4f, new GoTweenConfig ().tk2dColorProp (new Color (0f, 0f, 0f, 1f), true).setEaseType (GoEaseType.SineOut), true);
		Go.to (hero_book.GetComponent<tk2dBaseSprite> (), 0.4f, new GoTweenConfig ().tk2dColorProp (new Color (0f, 0f, 0f, 1f), true).setEaseType (GoEaseType.SineOut), true);
		Go.to (hero_barsTransform, 0.4f, new GoTweenConfig ().vector3Prop ("localPosition", new Vector3 (0f, POSY_HPBAR, 0f), false).setEaseType (GoEaseType.CubicIn), true);
		Go.to (hero_book, 0.4f, new GoTweenConfig ().vector3Prop ("localPosition", new Vector3 (222f, -486f, 0f), false).setEaseType (GoEaseType.SineOut), true);
		Go.to (hero_bag, 0.4f, new GoTweenConfig ().vector3Prop ("localPosition", new Vector3 (-222f, -481f, 0f), false).setEaseType (GoEaseType.SineOut), true);
	}

	void Update ()
	{
		if (Input.GetMouseButtonDown (0)) {
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;
			// The raycast checks every layer. A tagged collider hidden behind another one gets no
			// click.
			if (Physics.Raycast (ray, out hit, Mathf.Infinity)) {
				if (hit.collider.CompareTag ("hero") && isDescriptionAllowed == true) {		
					// Ignores repeat clicks within 0.2 s, so a double click opens only one menu.
					if (clicked == true) {
						return;
					}
					clicked = true;
					Go.Wait (this, 0.2f, (obj) => {
						clicked = false;
					});

					// While a game-over menu exists, clicks on the hero do nothing.
					if (Menu_GameOver.Instance == null) {
						GlobalController.Instance.AddMenu ("HeroDescriptionMenu", null, true, "Menus");
						// Hides the bag, book and health display behind the opened menu;
						// ReShowStats reverses it.
						HideStats ();
					}
				}
			}
		}
	}

	public void ShowStats ()
	{
		Go.to (hero_barsTransform, 0.4f, new GoTweenConfig ().vector3Prop ("localPosition", new Vector3 (0f, POSY_HPBAR, 0f), false).setEaseType (GoEaseType.SineOut), true);
	}

	public void ShowBag ()
	{
		Go.to (hero_bag.GetComponent<tk2dBaseSprite> (), 0.4f, new GoTweenConfig ().tk2dColorProp (new Color (0f, 0f, 0f, 1f), true).setEaseType (GoEaseType.SineOut), true);
		Go.to (hero_bag, 0.4f, new GoTweenConfig ().vector3Prop ("localPosition", new Vector3 (-222f, -481f, 0f), false).setEaseType (GoEaseType.CubicOut), true);
	}

	public void ShowBook ()
	{
		// In the alternative (PC) layout the book is not moved; the spells area is turned on
		// instead.
		if (GlobalController.Instance.isAlternativeGui == false) {
			Go.to (hero_book.GetComponent<tk2dBaseSprite> (), 0.4f, new GoTweenConfig ().tk2dColorProp (new Color (0f, 0f, 0f, 1f), true).setEaseType (GoEaseType.SineOut), true);
			Go.to (hero_book, 0.4f, new GoTweenConfig ().vector3Prop ("localPosition", new Vector3 (222f, -486f, 0f), false).setEaseType (GoEaseType.CubicOut), true);
		} else {
			use.obj_spellsArea.SetActive (true);
		}
	}

	public void HeroBookBlink ()
	{
		if (BookBlinkTw != null) {
			// Completes the previous blink before resetting the colour, so each blink starts from
			// the same base colour.
			BookBlinkTw.complete ();
		}

		hero_book.GetComponent<tk2dBaseSprite> ().color = new Color (0f, 0f, 0f, 1f);		

		BookBlinkTw = Go.to (hero_book.GetComponent<tk2dBaseSprite> (), 0.3f, new GoTweenConfig ().colorProp ("color", new Color (0.5f, 0.5f, 0.5f, 0f), true).setEaseType (GoEaseType.SineInOut).setIterations (2, GoLoopType.PingPong), true);
	}

	public void restoreBagColor ()
	{
		// Sets the same base colour that BagBlink starts from.
		hero_bag.GetComponent<tk2dBaseSprite> ().color = new Color (0f, 0f, 0f, 1f);		
	}
	
	public void BagBlink ()
	{
		// Completes every tween on the bag sprite, including show and hide fades, not only an
		// earlier blink.
		Go.tweensWithTarget (hero_bag.GetComponent<tk2dBaseSprite> (), false).ForEach (_tw => {
			_tw.complete ();
		});
		
		hero_bag.GetComponent<tk2dBaseSprite> ().color = new Color (0f, 0f, 0f, 1f);
		
		Go.to (hero_bag.GetComponent<tk2dBaseSprite> (), 0.3f, 
		      new GoTweenConfig ()
			      .colorProp ("color", new Color (0.5f, 0.5f, 0.5f, 0f), true)
			      .setEaseType (GoEaseType.SineInOut)
			      .setIterations (2, GoLoopType.PingPong)
			      , true);
	}

	public void HideInventory ()
	{
		// Lowers alpha by 1 and moves the bag and book 200 units below their shown Y (-481 and
		// -486).
		Go.to (hero_bag.GetComponent<tk2dBaseSprite> (), 0.2f, new GoTweenConfig ().tk2dColorProp (new Color (0f, 0f, 0f, -1f), true).setEaseType (GoEaseType.SineOut), true);
		Go.to (hero_bag, 0.2f, new GoTweenConfig ().vector3Prop ("localPosition", new Vector3 (-222f, -681f, 0f), false).setEaseType (GoEaseType.CubicOut), true);
		Go.to (hero_book.GetComponent<tk2dBaseSprite> (), 0.2f, new GoTweenConfig ().tk2dColorProp (new Color (0f, 0f, 0f, -1f), true).setEaseType (GoEaseType.SineOut), true);
		Go.to (hero_book, 0.2f, new GoTweenConfig ().vector3Prop ("localPosition", new Vector3 (222f, -686f, 0f), false).setEaseType (GoEaseType.CubicOut), true);
	}

	public void ShowUpInventory ()
	{
		Go.to (hero_bag.GetComponent<tk2dBaseSprite> (), 0.2f, new GoTweenConfig ().tk2dColorProp (new Color (0f, 0f, 0f, 1f), true).setEaseType (GoEaseType.SineOut), true);
		Go.to (hero_bag, 0.2f, new GoTweenConfig ().vector3Prop ("localPosition", new Vector3 (-222f, -481f, 0f), false).setEaseType (GoEaseType.CubicOut), true);
		Go.to (hero_book.GetComponent<tk2dBaseSprite> (), 0.2f, new GoTweenConfig ().tk2dColorProp (new Color (0f, 0f, 0f, 1f), true).setEaseType (GoEaseType.SineOut), true);
		Go.to (hero_book, 0.2f, new GoTweenConfig ().vector3Prop ("localPosition", new Vector3 (222f, -486f, 0f), false).setEaseType (GoEaseType.CubicOut), true);
	}

	public void HideStats ()
	{
		// These colour tweens are relative with a zero delta, so the colour stays the same. The
		// bag and book move 300 units below their shown Y, and the health display shrinks to scale
		// 0.
		Go.to (hero_bag.GetComponent<tk2dBaseSprite> (), 0.2f, new GoTweenConfig ().tk2dColorProp (new Color (0f, 0f, 0f, 0f), true).setEaseType (GoEaseType.SineOut), true);
		Go.to (hero_bag, 0.5f, new GoTweenConfig ().vector3Prop ("localPosition", new Vector3 (-222f, -781f, 0f), false).setEaseType (GoEaseType.SineOut), true);
		Go.to (hero_book.GetComponent<tk2dBaseSprite> (), 0.2f, new GoTweenConfig ().tk2dColorProp (new Color (0f, 0f, 0f, 0f), true).setEaseType (GoEaseType.SineOut), true);
		Go.to (hero_book, 0.5f, new GoTweenConfig ().vector3Prop ("localPosition", new Vector3 (222f, -786f, 0f), false).setEaseType (GoEaseType.SineOut), true);

		Go.to (_hp.transform, 0.4f, new GoTweenConfig ().scale (0f, false).setEaseType (GoEaseType.SineOut), true);
	}

	public void ReShowStats ()
	{
		// Moves the bag and book back to their shown positions, adds 1 to alpha, and restores the
		// health display to scale 1.
		Go.to (hero_bag.GetComponent<tk2dBaseSprite> (), 0.2f, new GoTweenConfig ().tk2dColorProp (new Color (0f, 0f, 0f, 1f), true).setEaseType (GoEaseType.SineOut), true);
		Go.to (hero_bag, 0.2f, new GoTweenConfig ().vector3Prop ("localPosition", new Vector3 (-222f, -481f, 0f), false).setEaseType (GoEaseType.CubicOut), true);
		Go.to (hero_book.GetComponent<tk2dBaseSprite> (), 0.2f, new GoTweenConfig ().tk2dColorProp (new Color (0f, 0f, 0f, 1f), true).setEaseType (GoEaseType.SineOut), true);
		Go.to (hero_book, 0.2f, new GoTweenConfig ().vector3Prop ("localPosition", new Vector3 (222f, -486f, 0f), false).setEaseType (GoEaseType.CubicOut), true);

		Go.to (_hp.transform, 0.2f, new GoTweenConfig ().scale (1f, false).setEaseType (GoEaseType.SineOut), true);
	}

	public void RemoveShadow ()
	{
		// Hides the first shadow and shows the second if there is one. An empty list does nothing,
		// and null entries are skipped.
		if ((objs_shadows.Count != 0)) {
			if (objs_shadows [0] != null) {
				objs_shadows [0].gameObject.SetActive (false);
			}

			if (objs_shadows.Count >= 2) {
				if (objs_shadows [1] != null) {
					objs_shadows [1].gameObject.SetActive (true);
				}
			}
		}
	}

	public void ChangeFloorNameTo (string id)
	{
		// Sets the text as given, with no localization.
		tmesh_floor.text = id;
	}

	#endregion
}
