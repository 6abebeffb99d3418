/*
 * Runs a loot bag on the map that rolls its content when it is set up and gives it out when
 * clicked. InitialAction removes the containers excluded for the current dungeon level, picks an
 * index with chance.ReturnRandom, creates that item, starts the particle effect and hides the item
 * sprite. ClickAction calls ChestClickEvent, which runs OpenChest only once: it plays a random
 * open sound, swaps to the opened sprite, stops the particles, reports the item to GameController
 * and then shows "empty" text or picks a path by item type. The bag path and the inventory-full
 * retry work through shared slot and ScaleItemTween state.
 */
using UnityEngine;
using System.Collections.Generic;
using I2.Loc;

public class Hex_bag : ParentObject {
	/// <summary>
	/// Open sounds; OpenChest picks among indexes 0 to 2 only.
	/// </summary>
	[SerializeField] string[] soundIds = new string[]{"open_bag_01","open_bag_02","open_bag_03"};

	[SerializeField] tk2dSprite sprite;
	[SerializeField] tk2dBaseSprite sprite_shadow;
	[SerializeField] string[] sprite_ids;
	[SerializeField] ParticleSystem ps;
	[SerializeField] tk2dSprite itemSprite;
	[SerializeField] ItemData itemLoot;
	public ParentObject.ObjectCallBack ChestClickEvent = delegate {
	};
	/// <summary>
	/// One possible loot entry: its item id, the chance passed to the random pick, and the dungeon
	/// level nameIDs where it may not appear.
	/// </summary>
	[System.Serializable]
	public class LootContainer{
		public float chance;
		public string item_id = string.Empty;
		public List<string> UnAllowerLocations = new List<string>();
		public LootContainer (string item_id, float chance){
			this.item_id = item_id;
			this.chance = chance;
		}
	}
	public List<LootContainer> Containers = new List<LootContainer>();
	/// <summary>
	/// The last click pulse, completed before a new one starts so that pulses do not stack on the
	/// scale.
	/// </summary>
	private GoTween ScaleItemTween;
	
	public override void InitialAction (string id = ""){
		sprite.color = new Color (0, 0, 0, 1);

		string[] ids = new string[Containers.Count];
		float[] chance = new float[Containers.Count];
		
		// Keeps only entries whose exclusion list lacks the current level's nameID.
		List<LootContainer> AllowedContainers = Containers.FindAll (ct => !ct.UnAllowerLocations.Contains (GameController.Instance.dungeonLevel.nameID));
		// Allowed entries fill the arrays from the front. With 3 containers and 1 excluded, slots
		// 0 and 1 get the allowed ids and chances, and slot 2 keeps a null id and a chance of 0.
		for (int i = 0; i < AllowedContainers.Count; i++) {
			ids[i] = AllowedContainers[i].item_id;
			chance [i] = AllowedContainers [i].chance;
		}
		
		int index = chance.ReturnRandom ();
		
		// The picked id may still give a null item, which OpenChest handles as an empty bag.
		itemLoot = GlobalController.Instance.ReturnNewItem(ids [index]);
		if (itemLoot != null) {
			itemSprite.SetSprite (itemLoot.picID, COLLECTIONLINKS.Dungeon);
		}
		
		ps.gameObject.SetActive (true);
		itemSprite.gameObject.SetActive (false);
		ps.Play ();
		// OpenChest hangs on ChestClickEvent rather than ClickEvent; ClickAction forwards clicks
		// to it.
		ChestClickEvent += OpenChest;
	}

	public override void OpenAction (){
		sprite.scale = new Vector3 (1, 1, 1);
		// Squashes the bag to 0.92 on Y and back over two PingPong iterations.
		Go.to (sprite.transform, 0.25f, new GoTweenConfig ()
			.scale (new Vector3 (1, 0.92f, 1))
			.setEaseType (GoEaseType.QuartOut)
			.setIterations (2, GoLoopType.PingPong));
	}

	public override void ClickAction (){
		ChestClickEvent ();
	}

	private void OpenChest (){
		ChestClickEvent -= OpenChest;


		// Random.Range with ints excludes the upper bound, so it gives 0, 1 or 2.
		SoundManager.PlaySFX(soundIds[Random.Range(0,3)], false, 0f, float.MaxValue, float.MaxValue, default(Vector3), null, SoundDuckingSetting.DoNotDuck, 0f, 1f);

		// Index 1 of sprite_ids is used as the opened image, so the array needs at least two
		// entries.
		sprite.SetSprite (sprite_ids [1]);
		ps.Stop ();
		// GameController is told about the item before the null check, so empty bags are reported
		// too.
		GameController.Instance.ContainerOpenedEvent (itemLoot, this);
		if (itemLoot == null) {

			// The "empty" text shows 0.2s later, 40 units above the bag, and gameObject is passed
			// along with it.
			Go.Wait (this, 0.2f, obj => {
				
				Controller.Instance.ViewEvent.Invoke(CONTROLLERSTATE.ShowText,
				                                     new ShowTextArgs(ScriptLocalization.Get("Effects/eff_empty")
				                                                      , transform.position + new Vector3(0,40,0)
				                                                      , TEXTCOLORTYPE.silver,"EffectText",gameObject,1f));
				
			});
			return;
		}
		
		// Artifacts and left-hand items go to the bag here as well.
		switch (itemLoot.dungeonItemType) {
		case DUNGEONITEMTYPE.artifact:
			
			
			SendItemInBag ();
			
			break;
		case DUNGEONITEMTYPE.leftHand:
			
			
			SendItemInBag ();
			
			break;
		case DUNGEONITEMTYPE.consumable:
			
			SendItemInBag ();
			
			break;
		case DUNGEONITEMTYPE.nonusable:
			
			SendItemInBag ();
			
			break;
		case DUNGEONITEMTYPE.instantEffect:

			InstanceAction ();

			break;
		}
	}

	/// <summary>
	/// Lifts the item 100 units and uses an empty 0.7s tween on this as a timer for
	/// InstanceActionComplete.
	/// </summary>
	private void InstanceAction (){
		itemSprite.gameObject.SetActive (true);

		Go.to (itemSprite, 0.2f, new GoTweenConfig ()
			.colorProp ("color", new Color (0,0,0,1), true)
			.setEaseType (GoEaseType.QuadIn));

		Go.to (itemSprite.transform, 0.5f, new GoTweenConfig()
			.vector3Prop("localPosition",new Vector3(0f,100,0),true)
			.setEaseType (GoEaseType.QuadIn));

		Go.to (this, 0.7f, new GoTweenConfig().onComplete (InstanceActionComplete));
	}
	
	private void InstanceActionComplete (AbstractGoTween t){
		// Relative scale -1 shrinks a unit-scale sprite to 0 over 0.5s, after which the sprite is
		// hidden.
		Go.to (itemSprite, 0.5f, new GoTweenConfig()
			.vector3Prop("scale",new Vector3(-1, -1, -1),true)
			.setEaseType (GoEaseType.BackInOut)
			.onComplete(obj => {
				itemSprite.gameObject.SetActive (false);
			}));

		Go.Wait (this, 0.5f, obj => {
			// The item effect is applied once the shrink has had its 0.5s.
			itemLoot.GlobalAction();
		});
	}

	private ButtonGameItem slot;
	/// <summary>
	/// Lifts the shown item 40 units over 0.5s, then either sends it to the bag or leaves it
	/// waiting for a retry.
	/// </summary>
	private void SendItemInBag (){
		itemSprite.gameObject.SetActive (true);
		Go.to (itemSprite, 0.2f, new GoTweenConfig ()
			.colorProp ("color", new Color (0,0,0,1), true)
			.setEaseType (GoEaseType.QuadIn));
		
		Go.to (itemSprite.transform, 0.5f, new GoTweenConfig()
			.vector3Prop("localPosition",new Vector3(0f,40,0),true)
			.setEaseType (GoEaseType.QuadIn));
		
		slot = ControllerItemsMenu.Instance.checkPossiblePlaceForItem (itemLoot);
		if (slot == null) {
			
			Controller.Instance.ViewEvent.Invoke(CONTROLLERSTATE.ShowText,
			                                     new ShowTextArgs(ScriptLocalization.Get("words/words_inventoryFull")
			                                                      , transform.position - new Vector3(-10,40,10)
			                                                      , TEXTCOLORTYPE.silver,"EffectText",null,1f));
			
			// Replaces every ClickEvent subscriber so that later clicks only retry through
			// RecentItem.
			ClickEvent = RecentItem;

			// The bobbing starts at 0.51s, just after the 0.5s lift ends, so the two tweens do not
			// overlap on localPosition.
			Go.Wait (this, 0.51f, obj => {
				Go.to (itemSprite.transform, 1f, new GoTweenConfig ()
				       .vector3Prop ("localPosition", new Vector3 (0, 30, 0), true)
				       .setIterations (-1, GoLoopType.PingPong)
				       .setEaseType (GoEaseType.QuadInOut));
			}
			);

			
			return;
		}
		
		// The slot is filled at once, and the flight starts after 0.7s.
		Go.to (this, 0.7f, new GoTweenConfig ()
			.onComplete (obj => {
				MoveToBag ();
			}));
		
		if(slot!=null){slot.AddItem (itemLoot, 1);}
		
		ClickEvent -= ClickAction;
		// Disabling the collider stops further clicks.
		GetComponent<BoxCollider>().enabled = false;
	}

	private void RecentItem(){
		// Finishing the previous pulse first resets its scale before the new pulse starts.
		if (ScaleItemTween != null) {
			ScaleItemTween.complete();
		}
		slot = ControllerItemsMenu.Instance.checkPossiblePlaceForItem (itemLoot);
		ScaleItemTween = Go.to(itemSprite,0.2f,new GoTweenConfig()
		      .vector3Prop("scale",new Vector3(0.75f,0.75f,0.75f))
		      .setIterations(2, GoLoopType.PingPong)
		      .setEaseType(GoEaseType.QuadInOut));
		
		if (slot == null) {
			Controller.Instance.ViewEvent.Invoke(CONTROLLERSTATE.ShowText,
			                                     new ShowTextArgs(ScriptLocalization.Get("words/words_inventoryFull")
			                                                      , transform.position - new Vector3(-10,40,10)
			                                                      , TEXTCOLORTYPE.silver,"EffectText",null,1f));
			
			return;
		}
		// Stops the bobbing tween on the transform before the flight tween takes it over.
		Go.killAllTweensWithTarget (itemSprite.transform);
		
		Go.to (this, 0.2f, new GoTweenConfig ()
			.onComplete (obj => {
				MoveToBag ();
			}));
		
		if(slot!=null){slot.AddItem (itemLoot, 1);}
		// Removing the handler and disabling the collider make the pickup happen only once.
		ClickEvent -= RecentItem;
		GetComponent<BoxCollider>().enabled = false;
	}
	
	
	
	
	
	
	private void MoveToBag (){



		// Moves the sprite to the "gui" layer at order 10 so it draws above the HUD during the
		// flight.
		itemSprite.renderer.sortingLayerName = "gui";
		itemSprite.SortingOrder = 10;
		
		string [] sounds = new string[]{"sfx_grabItem(2)","sfx_grabItem(3)","sfx_grabItem(4)"};
		SoundManager.PlaySFX(sounds[Random.Range(0,sounds.Length)], false, 0f, float.MaxValue, float.MaxValue, default(Vector3), null, SoundDuckingSetting.DoNotDuck, 0f, 1f);
		
		// Flies to the bag icon in 0.6s while turning 180 degrees; the scale tween below starts at
		// 0.3s, so both end together.
		Go.to (itemSprite.transform, 0.6f, new GoTweenConfig ()
		    .vector3Prop("position",HeroGui.use.hero_bag.position - new Vector3(0,0,5),false)
			.rotation (new Vector3 (0, 0, 180), true)
			.setEaseType (GoEaseType.Linear)
			.onComplete (obj => {
				CompleteMoveBag ();
			}));
		
		Go.to (itemSprite.transform, 0.3f, new GoTweenConfig ()
			.vector3Prop ("localScale", new Vector3 (0.2f, 0.2f, 0.2f), false)
			.setEaseType (GoEaseType.Linear)
			.setDelay (0.3f));
	}
	
	private void CompleteMoveBag(){
		// A relative alpha of -1 with Punch easing gives a short flash before the end step.
		Go.to (itemSprite.GetComponent<tk2dBaseSprite>(), 0.1f, new GoTweenConfig()
			.colorProp("color",new Color(0f,0f,0f,-1f), true)
			.setEaseType(GoEaseType.Punch)
			.onComplete(obj => {
				CompleteMoveBagEnd();
			}));
	}
	
	private void CompleteMoveBagEnd(){
		HeroGui.use.BagBlink ();
		// Only the item sprite is destroyed; the bag object stays, showing its opened sprite.
		Destroy (itemSprite.gameObject);
	}




}
