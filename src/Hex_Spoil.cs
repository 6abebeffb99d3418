/*
 * Runs a one-time spoil pickup that shows an item and then either applies its effect or sends it
 * to the hero's bag. InitialAction creates the item from an id, pops the sprite in from zero scale
 * and starts an endless bobbing tween. The first click runs OpenChest, which picks a path by
 * dungeon item type. Instant effects rise, shrink away and then call GlobalAction. Bag items ask
 * the items menu for a slot; if there is none, later clicks go to RecentItem to try again, and
 * once a slot is found the item is added and its sprite flies to the bag icon and is destroyed.
 */
using UnityEngine;
using I2.Loc;

public class Hex_Spoil:ParentObject{
	[SerializeField] private tk2dSprite itemSprite;
	[SerializeField] private ItemData itemLoot;
	[SerializeField] private tk2dBaseSprite itemShadow;
	/// <summary>
	/// Starts as an empty delegate so it can be invoked with no subscribers.
	/// </summary>
	public ParentObject.ObjectCallBack ChestClickEvent = delegate {
	};
	/// <summary>
	/// The inventory slot found for itemLoot; null means the inventory has no room for it.
	/// </summary>
	private ButtonGameItem slot;
	
	
	
	
	
	
	/// <summary>
	/// ReturnNewItem may give null; then the sprite keeps its image and OpenChest returns without
	/// doing anything.
	/// </summary>
	public override void InitialAction (string id = ""){
		
		itemLoot = GlobalController.Instance.ReturnNewItem(id);
		
		ClickEvent += OpenChest;
		if (itemLoot != null) {
			itemSprite.SetSprite (itemLoot.picID, COLLECTIONLINKS.Dungeon);
		}
		Go.Wait (this, 0.05f, obj => {
			// Relative localPosition of (0,40,0) with -1 iterations in PingPong makes the sprite
			// bob forever between its start and 40 units above it.
			Go.to (itemSprite.transform, 1f, new GoTweenConfig ()
				.vector3Prop ("localPosition", new Vector3 (0, 40, 0), true)
				.setIterations (-1, GoLoopType.PingPong)
				.setEaseType (GoEaseType.QuadInOut));
		});
		
		// Scale starts at zero so the next tween grows the sprite to full size over 0.35s.
		itemSprite.scale = new Vector3 (0, 0, 0);
		Go.to (itemSprite, 0.35f, new GoTweenConfig ()
			.vector3Prop ("scale", new Vector3 (1, 1, 1))
			.setEaseType (GoEaseType.QuadIn));
	}

	private void OpenChest (){
		// Unsubscribing first means a second click cannot run the opening path again.
		ClickEvent -= OpenChest;
		
		if (itemLoot == null){
			return;
		}

		// Item types with no matching case leave the spoil as it is after this click.
		switch (itemLoot.dungeonItemType) {
		case DUNGEONITEMTYPE.artifact:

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
	/// Adds 1 to alpha, lifts the sprite 100 units over 0.5s, and uses an empty 0.7s tween on this
	/// as a timer that calls InstanceActionComplete.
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
		// Relative scale of -1 per axis takes a unit-scale sprite to 0 over 0.5s, after which the
		// sprite is hidden.
		Go.to (itemSprite, 0.5f, new GoTweenConfig()
			.vector3Prop("scale",new Vector3(-1, -1, -1),true)
			.setEaseType (GoEaseType.BackInOut)
			.onComplete(obj => {
				itemSprite.gameObject.SetActive (false);
			}));
		
		// The effect is applied after 0.5s, about when the shrink ends.
		Go.Wait (this, 0.5f, obj => {
			itemLoot.GlobalAction();
		});
	}
	
	
	
	
	
	
	
	
	private void SendItemInBag (){
		itemSprite.gameObject.SetActive (true);
		Go.to (itemSprite, 0.2f, new GoTweenConfig ()
			.colorProp ("color", new Color (0,0,0,1), true)
			.setEaseType (GoEaseType.QuadIn));
		
		Go.to (itemSprite.transform, 0.5f, new GoTweenConfig()
			.vector3Prop("localPosition",new Vector3(0f,40,0),true)
			.setEaseType (GoEaseType.QuadIn));
		
		// Returns the slot that can take the item, or null when the inventory is full.
		slot = ControllerItemsMenu.Instance.checkPossiblePlaceForItem (itemLoot);
		if (slot == null) {
			
			Controller.Instance.ViewEvent.Invoke(CONTROLLERSTATE.ShowText,
			                                     new ShowTextArgs(ScriptLocalization.Get("words/words_inventoryFull")
			                                                      , transform.position - new Vector3(-10,40,10)
			                                                      , TEXTCOLORTYPE.silver,"EffectText",null,1f));
			
			// Plain assignment replaces every ClickEvent subscriber, so the next click only runs
			// RecentItem.
			ClickEvent = RecentItem;
			return;
		}
		
		// The item is added to the slot at once, while the flight to the bag starts 0.2s later.
		Go.to (this, 0.2f, new GoTweenConfig ()
			.onComplete (obj => {
				MoveToBag ();
			}));
		
		if(slot!=null){slot.AddItem (itemLoot, 1);}
		
		ClickEvent -= ClickAction;
		// With the collider off, the object takes no more clicks.
		GetComponent<BoxCollider>().enabled = false;
	}
	
	/// <summary>
	/// Retries the bag path after an inventory-full click; the 0.75 scale pulse runs out and back
	/// as click feedback whether or not a slot is found.
	/// </summary>
	private void RecentItem(){
		slot = ControllerItemsMenu.Instance.checkPossiblePlaceForItem (itemLoot);
		Go.to(itemSprite,0.2f,new GoTweenConfig()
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
		// Stops the bobbing before MoveToBag animates the same transform.
		Go.killAllTweensWithTarget (itemSprite.transform);
		
		Go.to (this, 0.2f, new GoTweenConfig ()
			.onComplete (obj => {
				MoveToBag ();
			}));
		
		if(slot!=null){slot.AddItem (itemLoot, 1);}
		ClickEvent -= RecentItem;
		GetComponent<BoxCollider>().enabled = false;
	}

	/// <summary>
	/// Moves the sprite to the "gui" layer at order 10 so it draws over the HUD while it flies to
	/// the bag position, pushed 5 units back on z. It turns 180 degrees on the way and, after a
	/// 0.3s delay, shrinks to 0.2 over 0.3s, so both tweens end at 0.6s.
	/// </summary>
	private void MoveToBag (){
		
		
		Go.killAllTweensWithTarget (itemSprite.transform);
		
		Go.to (itemShadow.transform, 0.2f, new GoTweenConfig ()
			.vector3Prop ("localScale", new Vector3(0,0,0), false)
			.setEaseType (GoEaseType.QuadIn));
		
		itemSprite.renderer.sortingLayerName = "gui";
		itemSprite.SortingOrder = 10;
		
		Go.to (itemSprite.transform, 0.6f, new GoTweenConfig ()
			.position (HeroGui.use.hero_bag.position - new Vector3 (0, 0, 5), false)
			.rotation (new Vector3 (0, 0, 180), true)
			.setEaseType (GoEaseType.Linear)
			.onComplete (obj => {
				CompleteMoveBag();
			}));
		
		Go.to (itemSprite.transform, 0.3f, new GoTweenConfig ()
			.vector3Prop ("localScale", new Vector3 (0.2f, 0.2f, 0.2f), false)
			.setEaseType (GoEaseType.Linear)
			.setDelay (0.3f));
	}
	
	private void CompleteMoveBag(){
		// A relative alpha of -1 with Punch easing gives a brief flash before the end step.
		Go.to (itemSprite.GetComponent<tk2dBaseSprite>(), 0.1f, new GoTweenConfig()
			.colorProp("color",new Color(0f,0f,0f,-1f), true)
			.setEaseType(GoEaseType.Punch)
			.onComplete(obj => {
				CompleteMoveBagEnd();
			}));
	}
	
	private void CompleteMoveBagEnd(){
		HeroGui.use.BagBlink ();
		// Only the item sprite is destroyed; this object stays in place with its collider
		// disabled.
		Destroy (itemSprite.gameObject);
	}
	
}
