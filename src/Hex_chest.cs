/*
 * Drops a loot chest into the scene with a fall animation, picks its content and opens it on
 * click. InitialAction chooses the loot from weighted "name@weight" entries or from the dungeon
 * level reward, then FallChest drops the sprite. When the fall ends, ChestFalled spawns an effect,
 * and 0.3 s later ActivateSparks attaches OpenChest to ChestClickEvent, so a click has no opening
 * handler until then. OpenChest sends the item to the bag, plays an instant effect, shows an
 * artifact or reports an empty chest. When the bag is full, RecentItem takes over the inherited
 * ClickEvent and retries on each click until a slot is free.
 */
using UnityEngine;
using System;
using PathologicalGames;

public class Hex_chest :ParentObject
{
	[SerializeField]private tk2dSprite sprite;
	[SerializeField]private tk2dBaseSprite sprite_shadow;
	/// <summary>
	/// Sprite names by position: index 0 is set when the chest falls and index 1 when it opens, so
	/// at least two entries are needed.
	/// </summary>
	[SerializeField]private string[] sprite_ids;
	[SerializeField]private ParticleSystem ps;
	[SerializeField]private tk2dSprite itemSprite;
	[SerializeField]private ItemData itemLoot;
	[SerializeField]private string fx_fallID;
	/// <summary>
	/// Weighted loot entries of the form "name@weight". The weight after '@' is parsed with the
	/// invariant culture, so it uses a dot as the decimal separator, and an entry without '@'
	/// throws when parsed.
	/// </summary>
	[SerializeField]private string[] itemsToFall;
	/// <summary>
	/// Bag slot found for the loot; null means the inventory had no room at the last check.
	/// </summary>
	private ButtonGameItem slot;
	/// <summary>
	/// Last scale pulse from RecentItem, kept so the next click can finish it before starting
	/// another.
	/// </summary>
	private GoTween ScaleItemTween;
	
	/// <summary>
	/// Starts as an empty delegate, so ClickAction can invoke it before OpenChest is attached on
	/// landing.
	/// </summary>
	public ParentObject.ObjectCallBack ChestClickEvent = delegate {};
	
	/// <summary>
	/// When false, InitialAction returns at once: no loot is picked and the chest never falls.
	/// </summary>
	public bool isAvailableFromStart = true;
	/// <summary>
	/// When false, the particle glow is switched off as the chest falls and is not restarted on
	/// landing; StartGlow still turns it on.
	/// </summary>
	public bool showGlowBlink = true;

	/// <summary>
	/// Text after "A@" in a level reward; OpenChest reads it only when itemLoot is null.
	/// </summary>
	string artifactRef = string.Empty;

	public void StartGlow()
	{
		ps.gameObject.SetActive (true);
		ps.Play ();
	}

	public override void InitialAction (string id = "")
	{
		if (!isAvailableFromStart)
			return;

		// An explicit "LevelReward" id loads the level reward here; any other id is ignored, and
		// the itemsToFall pass below can still replace the result.
		if (id != string.Empty)
			if (id == "LevelReward") {
				id = DungeonLevel.Instance.reward;
		
				Debug.Log(id);

				itemLoot = GlobalController.Instance.ReturnNewItem(id);
			}

		// With no itemsToFall entries the method stops here, so FallChest is not called and the
		// chest does not move.
		if (itemsToFall == null || itemsToFall.Length == 0)
				return;

		if (itemsToFall != null) {
				string[] names =  new string[itemsToFall.Length];
				float[] values =  new float[itemsToFall.Length];

				for (int i=0; i<itemsToFall.Length; i++) {
					string[] data = itemsToFall[i].Split('@');

					names[i] = data[0];
					values[i] = Convert.ToSingle(data[1], System.Globalization.CultureInfo.InvariantCulture);
				}

				// The picked index is used to read names, so with the example above a result of 1
				// loads ExpBook.
				int gg = ExtensionMethods.ReturnRandom(values);

				// A first entry of "LevelReward" overrides the random pick: the dungeon level
				// reward is used whatever index was drawn.
				if (names[0] == "LevelReward") {
						id = DungeonLevel.Instance.reward;

					// A reward containing "A@" names the artifact after it; itemLoot stays unchanged and
					// itemSprite unset, so opening falls through to the itemLoot == null branch.
					if (id.Contains("A@")) {
						artifactRef = id.Substring(id.IndexOf("A@") + 2);
						
						FallChest();

						return;
					}
						itemLoot = GlobalController.Instance.ReturnNewItem(id);
				} else {
					itemLoot = GlobalController.Instance.ReturnNewItem(names[gg]);
				}
		} else {
			itemLoot = GlobalController.Instance.ReturnNewItem("ExpBook");
		}

		// A null itemLoot leaves the picture unset, and OpenChest then reports the chest as empty.
		if (itemLoot != null) {
			itemSprite.SetSprite (itemLoot.picID, COLLECTIONLINKS.Dungeon);
		}

		FallChest ();
	}

	public override void OpenAction ()
	{
	}

	public ItemData GetItem()
	{
		return itemLoot;
	}

	public void SetItem(string id)
	{
		if (id == string.Empty) {
			itemLoot = null;
			return;
		}

		itemLoot = GlobalController.Instance.ReturnNewItem (id);
		itemSprite.SetSprite (itemLoot.picID, COLLECTIONLINKS.Dungeon);
	}

	/// <summary>
	/// Resets the chest to its start pose and animates the drop. The root moves 50 units down, and
	/// the sprite is lifted 400 units and made transparent. It is then tweened back down by 400
	/// over 0.4 s while its alpha rises to 1 in 0.2 s and the shadow grows from 0 to 1.1. All
	/// tweens are relative, so the sprite ends at the local position it had before the call.
	/// </summary>
	public void FallChest()
	{
		SoundManager.PlaySFX (SoundManager.Load ("chest_fall"), false, 0, float.MaxValue, float.MaxValue, default(Vector3), null, SoundDuckingSetting.OnlyDuckMusic, 0.25f);

		transform.position -= new Vector3 (0, 50, 0);

		if (!showGlowBlink) {
			ps.gameObject.SetActive (false);
			ps.Stop ();
		}

		sprite.SetSprite (sprite_ids [0]);
		sprite.color = new Color (0, 0, 0, 0);
		sprite.transform.localPosition += new Vector3 (0, 400, 0);

		sprite_shadow.scale = new Vector3 (0, 0, 0);

		itemSprite.color = new Color (0, 0, 0, 0);
		itemSprite.gameObject.SetActive (false);

		// Only this tween has a completion callback, so ChestFalled runs once, when the 0.4 s drop
		// ends.
		GoTween tween = Go.to (sprite.transform, 0.4f, new GoTweenConfig ().vector3Prop ("localPosition", new Vector3 (0, -400, 0), true).setEaseType (GoEaseType.QuadIn).onComplete (ChestFalled));
		Go.to (sprite, 0.2f, new GoTweenConfig ().colorProp ("color", new Color (0, 0, 0, 1), true).setEaseType(GoEaseType.QuadIn));
		Go.to (sprite_shadow, 0.4f, new GoTweenConfig ().vector3Prop ("scale", new Vector3 (1.1f, 1.1f, 1.1f), true).setEaseType (GoEaseType.QuadIn));
	}

	/// <summary>
	/// Runs on landing: spawns the landing effect from pool_fx at the sprite, tilted 300 degrees on
	/// x, then uses a 0.3 s tween with no properties as a timer before ActivateSparks.
	/// </summary>
	void ChestFalled(AbstractGoTween tw)
	{
		Transform tr = PathologicalGames.PoolManager.Pools["pool_fx"].Spawn (fx_fallID, sprite.transform.position, Quaternion.identity);
		tr.localEulerAngles = new Vector3 (300, 0, 0);
		
		Go.to (this, 0.3f, new GoTweenConfig ().onComplete (ActivateSparks));
	}

	/// <summary>
	/// Attaching OpenChest here is what makes the chest openable; OpenChest detaches itself on its
	/// first call, so each landing allows one opening.
	/// </summary>
	void ActivateSparks(AbstractGoTween tw)
	{
		ChestClickEvent += OpenChest;

		if (!showGlowBlink)
			return;

		ps.gameObject.SetActive (true);
		ps.Play ();
	}

	public override void ClickAction ()
	{
		ChestClickEvent ();
	}

	/// <summary>
	/// Opens the chest visually without OpenChest, so no ContainerOpenedEvent is sent and nothing
	/// goes to the bag. It replaces the inherited ClickEvent with an empty delegate, dropping every
	/// handler on it. It then either reports an empty chest after 0.2 s or shows the item rising 50
	/// units and fading out after 1 s.
	/// </summary>
	public void ShowItems()
	{
		ps.Stop ();

		sprite.SetSprite (sprite_ids [1]);

		SoundManager.PlaySFX (SoundManager.Load ("chestOpen"), false, 0, float.MaxValue, float.MaxValue, default(Vector3), null, SoundDuckingSetting.OnlyDuckMusic, 0.5f);

		ClickEvent = delegate {};

		if (itemLoot == null) 
		{
			Go.Wait(this, 0.2f, delegate(AbstractGoTween obj) 
			{
				Controller.Instance.ViewEvent(CONTROLLERSTATE.ShowText, new ShowTextArgs (I2.Loc.ScriptLocalization.Get("Effects/eff_empty"), this.transform.position + new Vector3(0, 40f, 0), TEXTCOLORTYPE.silver, "EffectText", gameObject));
			});

			return;
		}

		itemSprite.gameObject.SetActive (true);

		Go.to (itemSprite, 0.2f, new GoTweenConfig ().colorProp ("color", new Color (0, 0, 0, 1), true).setEaseType (GoEaseType.SineOut));
		Go.to (itemSprite.transform, 0.4f, new GoTweenConfig ().vector3Prop ("localPosition", new Vector3 (0, 50, 0), true).setEaseType (GoEaseType.SineOut));
		// The alpha of -1 is relative, so after the 1 s delay the picture fades from 1 back to 0
		// in 0.15 s.
		Go.to (itemSprite, 0.15f, new GoTweenConfig ().colorProp ("color", new Color (0, 0, 0, -1), true).setEaseType (GoEaseType.SineOut).setDelay (1.0f));

	}

	/// <summary>
	/// Detaches itself first so further clicks are ignored, then reports the opening to
	/// GameController, with itemLoot possibly null, and routes by item type. Artifact and
	/// showArtifact items get no extra handling here. With no item, a set artifactRef is broadcast
	/// with the chest position; otherwise the empty text appears 40 units above after 0.2 s.
	/// </summary>
	void OpenChest()
	{
		ChestClickEvent -= OpenChest;

		sprite.SetSprite (sprite_ids [1]);

		ps.Stop ();

		GameController.Instance.ContainerOpenedEvent(itemLoot, this);

		SoundManager.PlaySFX (SoundManager.Load ("chestOpen"), false, 0, float.MaxValue, float.MaxValue, default(Vector3), null, SoundDuckingSetting.OnlyDuckMusic, 0.25f);

		if (itemLoot != null) 
		{
			SoundManager.PlaySFX (SoundManager.Load ("Chest/sfx_chestItem"), false, 0, float.MaxValue, float.MaxValue, default(Vector3), null, SoundDuckingSetting.OnlyDuckMusic, 0.25f);
			
			switch (itemLoot.dungeonItemType) 
			{
				case DUNGEONITEMTYPE.artifact:
					break;

				case DUNGEONITEMTYPE.consumable:
				case DUNGEONITEMTYPE.nonusable:
					SendItemInBag ();
					break;

				case DUNGEONITEMTYPE.instantEffect:
					InstanceAction ();
					break;

				case DUNGEONITEMTYPE.showArtifact:
					break;
			}
		} 
		else 
		{  
			if (artifactRef != string.Empty)  
			{ 
				Messenger.Broadcast ("ShowObjectInformerOnPos", artifactRef, transform.position);
			}
			else
			{
				Go.Wait(this, 0.2f, delegate(AbstractGoTween obj) 
				{
				Controller.Instance.ViewEvent(CONTROLLERSTATE.ShowText, new ShowTextArgs (I2.Loc.ScriptLocalization.Get("Effects/eff_empty"), this.transform.position + new Vector3(0, 40f, 0), TEXTCOLORTYPE.silver, "EffectText", gameObject));
				});
			}
		}
	}

	/// <summary>
	/// Shows the item rising 100 units and starts shrinking it at 1.2 s with a 0.5 s BackIn scale
	/// tween. It applies the item through PerformChectAction at 1.7 s, the moment the shrink ends
	/// (1.2 + 0.5). The delayed call is tied to GameController.Instance, not to the chest.
	/// </summary>
	void InstanceAction()
	{
		itemSprite.gameObject.SetActive (true);

		Go.to (itemSprite, 0.2f, new GoTweenConfig ().colorProp ("color", new Color (0, 0, 0, 1), true).setEaseType (GoEaseType.SineOut));
		Go.to (itemSprite.transform, 0.5f, new GoTweenConfig ().vector3Prop ("localPosition", new Vector3 (0, 100, 0), true).setEaseType (GoEaseType.SineOut));

		Go.Wait (GameController.Instance, 1.7f, delegate(AbstractGoTween _obj) {
			GameController.Instance.PerformChectAction (itemLoot);
		});

		Go.to (this, 1.2f, new GoTweenConfig ().onComplete (InstanceActionComplete));
	}

	void InstanceActionComplete(AbstractGoTween t)
	{
		// A relative scale of -1 takes a unit-scale picture to 0 before it is deactivated.
		Go.to (itemSprite, 0.5f, new GoTweenConfig ().vector3Prop ("scale", new Vector3 (-1, -1, -1), true).setEaseType (GoEaseType.BackIn).onComplete(
			delegate(AbstractGoTween obj) {
			itemSprite.gameObject.SetActive(false);
		}
		));
	}

	void SendItemInBag()
	{
		itemSprite.gameObject.SetActive (true);
		
		Go.to (itemSprite, 0.2f, new GoTweenConfig ().colorProp ("color", new Color (0, 0, 0, 1), true).setEaseType (GoEaseType.SineOut));
		Go.to (itemSprite.transform, 0.5f, new GoTweenConfig ().vector3Prop ("localPosition", new Vector3 (0, 40, 0), true).setEaseType (GoEaseType.SineOut));

		// Looks for room in the bag; null means there is none.
		slot = ControllerItemsMenu.Instance.checkPossiblePlaceForItem (itemLoot);
				
		// With no room, the item stays shown above the chest. RecentItem replaces the inherited
		// ClickEvent so each later click retries, and after 0.51 s, just past the 0.5 s rise, the
		// picture bobs 30 units up and down forever.
		if (slot == null) 
		{
			Controller.Instance.ViewEvent(CONTROLLERSTATE.ShowText, new ShowTextArgs (I2.Loc.ScriptLocalization.Get("words/words_inventoryFull"), this.transform.position - new Vector3(-10f, 40f, 10f), TEXTCOLORTYPE.silver, "EffectText", null));

			ClickEvent = RecentItem;

			Go.Wait(this, 0.51f, delegate(AbstractGoTween obj) {
				Go.to (itemSprite.transform, 1.0f, new GoTweenConfig ().vector3Prop ("localPosition", new Vector3 (0, 30, 0), true).setIterations (-1, GoLoopType.PingPong).setEaseType (GoEaseType.SineInOut));
			});

			return;
		}

		// The item is added to the slot at once, while the flight to the bag starts 0.6 s later.
		// Removing ClickAction and disabling the collider keep the chest from being clicked again.
		Go.to (this, 0.6f, new GoTweenConfig ().onComplete (delegate(AbstractGoTween obj) {	MoveToBag ();}));
		
		if (slot != null) 
		{
			slot.AddItem (itemLoot, 1);
		}

		ClickEvent -= ClickAction;
		GetComponent<BoxCollider> ().enabled = false;
	}

	/// <summary>
	/// Retry for a full bag, run from the inherited ClickEvent. Each call finishes the previous
	/// pulse before starting a new one (scale to 0.75 and back, 0.2 s each way), so pulses never
	/// stack. While the bag is still full, it only shows the text and stays attached.
	/// </summary>
	void RecentItem()
	{
		slot = ControllerItemsMenu.Instance.checkPossiblePlaceForItem (itemLoot);

		if (ScaleItemTween != null)
			ScaleItemTween.complete ();
			
		ScaleItemTween = Go.to (itemSprite, 0.2f, new GoTweenConfig ().vector3Prop ("scale", new Vector3 (0.75f, 0.75f, 0.75f), false).setIterations(2, GoLoopType.PingPong).setEaseType (GoEaseType.SineInOut));

		if (slot == null) 
		{
			Controller.Instance.ViewEvent(CONTROLLERSTATE.ShowText, new ShowTextArgs (I2.Loc.ScriptLocalization.Get("words/words_inventoryFull"), this.transform.position - new Vector3(-10f, 40f, 10f), TEXTCOLORTYPE.silver, "EffectText", null));
			
			return;
		}

		// Stops the endless bobbing on the transform so it does not fight the position tween in
		// MoveToBag.
		Go.killAllTweensWithTarget (itemSprite.transform);

		Go.to (this, 0.2f, new GoTweenConfig ().onComplete (delegate(AbstractGoTween obj) {	MoveToBag ();}));
		
		if (slot != null) 
		{
			slot.AddItem (itemLoot, 1);
		}

		ClickEvent -= RecentItem;
		GetComponent<BoxCollider> ().enabled = false;
	}

	/// <summary>
	/// Moves the picture to the gui sorting layer at order 10, then flies it to the hero bag
	/// position offset by -5 on z, spinning 180 degrees in 0.6 s. The scale drop to 0.2 starts at
	/// 0.3 s and lasts 0.3 s, so both tweens end together. CompleteMoveBag then fades the picture
	/// out in 0.1 s, and CompleteMoveBagEnd blinks the bag and destroys the picture object.
	/// </summary>
	void MoveToBag()
	{
		itemSprite.renderer.sortingLayerName = "gui";

		itemSprite.SortingOrder = 10;

		Go.to (itemSprite.transform, 0.6f, new GoTweenConfig ().vector3Prop ("position", HeroGui.use.hero_bag.position - new Vector3 (0, 0, 5), false).rotation (new Vector3 (0, 0, 180), true).setEaseType (GoEaseType.SineIn).onComplete(delegate(AbstractGoTween obj) {	CompleteMoveBag();}));
		Go.to (itemSprite.transform, 0.3f, new GoTweenConfig ().vector3Prop ("localScale", new Vector3 (0.2f, 0.2f, 0.2f), false).setEaseType (GoEaseType.SineIn).setDelay (0.3f));
	}

	void CompleteMoveBag()
	{
		Go.to (itemSprite.GetComponent<tk2dBaseSprite>(), 0.1f, new GoTweenConfig ().colorProp ("color", new Color (0.0f, 0.0f, 0.0f, -1f), true).setEaseType (GoEaseType.QuadOut).onComplete (delegate(AbstractGoTween obj) {CompleteMoveBagEnd();}));
	}

	void CompleteMoveBagEnd()
	{
		HeroGui.use.BagBlink ();
		
		Destroy (itemSprite.gameObject);
	}
}
