/*
 * Drops a chest onto a parent tile, then lets it be opened with one click. It hands out loot that
 * GetItem looked up by ID. InitialAction registers the chest with its parent and starts the fall.
 * The chest becomes clickable only after the landing tween and a short delay. Opening sends the
 * item to the bag, plays it in place or broadcasts an informer, depending on its dungeon item
 * type. If the bag has no free slot, the item bobs over the chest until a later attempt finds one.
 */
using UnityEngine;

public class ChestBehaviour : ParentObject, Icontainable {
	[SerializeField]
	private tk2dSprite sprite;
	[SerializeField]
	private tk2dBaseSprite sprite_shadow;
	[SerializeField]
	private string[] sprite_ids;
	[SerializeField]
	private ParticleSystem ps;
	[SerializeField]
	private tk2dSprite itemSprite;
	[SerializeField]
	private ItemData itemLoot;
	[SerializeField]
	private string fx_fallID;
	[SerializeField]
	private string[] itemsToFall;

	/// <summary>
	/// Kept so that OpenChest can still broadcast the ID when the lookup returned no item data.
	/// </summary>
	public string itemIDSaved;
	public bool showGlowBlink = true;
	/// <summary>
	/// The empty delegates let ClickAction and the instant-effect path invoke these without a null
	/// check; OpenChest is added only after the landing.
	/// </summary>
	public ObjectCallBack ItemClickEvent = delegate() {};
	public ObjectCallBack ItemTakenEvent = delegate() {};

	/// <summary>
	/// Holds the current motion tween of the item sprite, so it can be paused before a new move
	/// takes over.
	/// </summary>
	GoTween itemTween;

	public void FallChest(){
		if(GameController.Instance.gameMode == GAMEMODE.bossLevel){
		}

		SoundManager.PlaySFX(SoundManager.Load("chest_fall"),
			false,
			0.0f,
			float.MaxValue,
			float.MaxValue,
			new Vector3 (),
			null,
			SoundDuckingSetting.OnlyDuckMusic,
			0.25f);

		transform.position -= new Vector3(0,50,0);
		if(!showGlowBlink) {ps.gameObject.SetActive(false); ps.Stop();}
		sprite.SetSprite(sprite_ids[0]);
		// The chest starts fully transparent; the 0.2 s relative tween below adds 1 to alpha.
		sprite.color = new Color (0, 0, 0, 0);
		// Raised by 400 so that the relative -400 tween drops it back to its resting offset.
		sprite.transform.localPosition += new Vector3(0, 400, 0);
		// The shadow grows from zero to 1.1 as the chest lands.
		sprite_shadow.scale = new Vector3 (0, 0, 0);
		itemSprite.color = new Color (0, 0, 0, 0);
		itemSprite.gameObject.SetActive(false);

		Go.to (sprite.transform,0.4f, new GoTweenConfig()
			.vector3Prop ("localPosition", new Vector3 (0, -400, 0), true)
			.setEaseType (GoEaseType.BackOut)
			.onComplete ((obj) => {
				Transform dustCloud = PathologicalGames.PoolManager.Pools ["pool_fx"].Spawn(fx_fallID,sprite.transform.position,Quaternion.identity);
				dustCloud.localEulerAngles = new Vector3(300,0,0);
				// An empty 0.3 s tween on this object acts as a delay, so clicks during the fall
				// and settle do nothing.
				Go.to (this, 0.3f, new GoTweenConfig()
					.onComplete ((ojb2) => {
						ItemClickEvent += OpenChest;
						if(showGlowBlink) {ps.gameObject.SetActive(true); ps.Play();}
					})
				);

			})
		);
		Go.to(sprite,0.2f, new GoTweenConfig()
			.colorProp ("color", new Color (0, 0, 0, 1), true)
			.setEaseType (GoEaseType.BackOut)
		);
		Go.to(sprite_shadow,0.4f, new GoTweenConfig()
			.vector3Prop ("scale", new Vector3 (1.1f, 1.1f, 1.1f), true)
			.setEaseType (GoEaseType.BackOut)
		);
	}

	public override void ClickAction (){
		ItemClickEvent();
	}

	public void GetItem(string itemID){
		itemIDSaved = itemID;
		// When the lookup returns null, the item sprite is left as it was and OpenChest falls back
		// to itemIDSaved.
		itemLoot = GlobalController.Instance.ReturnNewItem (itemID);
		if (itemLoot != null) {
			itemSprite.SetSprite (itemLoot.picID,COLLECTIONLINKS.Dungeon);
		}
	}

	/// <summary>
	/// The sort order falls as the parent's row rises, e.g. y = 2 gives -8 + 31 = 23, so lower rows
	/// draw in front.
	/// </summary>
	override public void InitialAction(string id =""){
		LayerOrderManager lom = GetComponent<LayerOrderManager>();
		if(lom!=null){
			lom.ChangeLayer (0, -parent.y * 4 + 31);
		}

		parent.childObject = this;
		parent.blockObjectsList.Add (this.gameObject);

		transform.parent = this.parent.transform;

		FallChest ();
	}

	void OpenChest(){
		// Removing the handler first makes opening one-shot: further clicks no longer reach it.
		ItemClickEvent -= OpenChest;

		sprite.SetSprite (sprite_ids [1]);
		ps.Stop();
		itemSprite.gameObject.SetActive(true);
		GameController.Instance.ContainerOpenedEvent(itemLoot,this);
		SoundManager.PlaySFX(SoundManager.Load("chestOpen"),
			false,
			0.0f,
			float.MaxValue,
			float.MaxValue,
			new Vector3 (),
			null,
			SoundDuckingSetting.OnlyDuckMusic,
			0.25f);
		if (itemLoot != null) {
			
			SoundManager.PlaySFX(SoundManager.Load("Chest/sfx_chestItem"),
				false,
				0.0f,
				float.MaxValue,
				float.MaxValue,
				new Vector3 (),
				null,
				SoundDuckingSetting.OnlyDuckMusic,
				0.25f);
			// Artifact, consumable and nonusable items go to the bag, instantEffect plays in place
			// and showArtifact broadcasts and runs GlobalAction; any other type does nothing
			// further.
			switch(itemLoot.dungeonItemType){
			case DUNGEONITEMTYPE.artifact:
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
			case DUNGEONITEMTYPE.showArtifact:
				Messenger.Broadcast<string, Vector3>("ShowObjectInformerOnPoss",itemLoot.id,transform.position);
				itemLoot.GlobalAction ();
				break;
			}
		}else{
			Messenger.Broadcast<string, Vector3>("ShowObjectInformerOnPoss",itemIDSaved,transform.position);
		}
	}

	void SendItemInBag(){
		
		// A null result is treated as a full inventory.
		ButtonGameItem newItem = ControllerItemsMenu.Instance.checkPossiblePlaceForItem (itemLoot);
		Go.to (itemSprite,0.2f, new GoTweenConfig()
			.colorProp ("color", new Color (0, 0, 0, 1), true)
			.setEaseType (GoEaseType.BackInOut)
		);
		// The item rises 40 units over 0.5 s, whether or not a slot was found.
		itemTween = Go.to (itemSprite.transform,0.5f, new GoTweenConfig()
			.vector3Prop ("localPosition", new Vector3(0,40,0), true)
			.setEaseType (GoEaseType.BackInOut));
		
		if (newItem == null) {
			
			Controller.Instance.ViewEvent(CONTROLLERSTATE.ShowText,new ShowTextArgs(I2.Loc.ScriptLocalization.Get("words/words_inventoryFull")
				,transform.position - new Vector3(-10,40,10),TEXTCOLORTYPE.silver,"EffectText"));
			// Pointing ClickEvent at this method means invoking it again retries placing the item.
			ClickEvent = SendItemInBag;
			
			if (itemTween != null) {
				// Starting at 0.51 s, just after the 0.5 s rise, the item bobs 30 units up and
				// back without end.
				Go.Wait (this, 0.51f, (obj) => {
					itemTween = Go.to (itemSprite.transform,1.0f, new GoTweenConfig()
						.vector3Prop ("localPosition", new Vector3(0,30,0), true)
						.setIterations (-1,GoLoopType.PingPong)
						.setEaseType (GoEaseType.SineInOut));
				});
			}
		}else{
			// The move to the bag waits for the rise to finish; the slot is filled right away.
			Go.Wait (this, 0.51f, (obj) => {
				MoveToBag ();
			});
			if (newItem != null) {
				newItem.AddItem (itemLoot);
			}
			// The click handler and collider are removed so that the emptied chest stops
			// responding.
			ClickEvent -= ClickAction;
			GetComponent<BoxCollider>().enabled = false;
		}
	}

	void MoveToBag(){
		// Moving the sprite to the gui layer at order 10 lets the flying item draw over the scene.
		itemSprite.renderer.sortingLayerName = "gui";
		itemSprite.SortingOrder = 10;
		if (itemTween != null) {
			itemTween.pause ();
		}
		// Killing every tween on the transform also stops an endless bob left over from a full-bag
		// attempt.
		Go.killAllTweensWithTarget (itemSprite.transform);
		// Over about 0.6 s the item shrinks to zero, flies to the hero bag and spins 180 degrees.
		Go.to (itemSprite.transform, 0.55f, new GoTweenConfig ()
			.scale (0, false)
			.setEaseType (GoEaseType.BackIn)
		);
		itemTween = Go.to (itemSprite.transform, 0.6f, new GoTweenConfig ()
			.vector3Prop ("position", HeroGui.use.hero_bag.position - new Vector3 (0f, 0f, 5f))
			.rotation (new Vector3 (0, 0, 180), true)
			.setEaseType (GoEaseType.BackInOut)
			.onComplete ((obj) => {
				
				// A relative -1 alpha punch ends the flight, then the bag blinks and the item
				// sprite is destroyed.
				Go.to (itemSprite.GetComponent<tk2dBaseSprite> (), 0.1f, new GoTweenConfig ()
					.colorProp ("color", new Color (0, 0, 0, -1), true)
					.setEaseType (GoEaseType.Punch)
					.onComplete ((obj2) => {
					HeroGui.use.BagBlink ();
					Destroy (itemSprite.gameObject);
				}));
			})
		);
		itemTween.play ();
	}

	/// <summary>
	/// The item rises 80 units in 0.5 s and its scale is set to 1.25 in 0.2 s. GlobalAction runs at
	/// 0.7 s. After a 1 s delay the item shrinks to zero over 0.3 s and is then cleaned up.
	/// </summary>
	void InstanceAction(){
		itemSprite.renderer.sortingLayerName = "gui";
		itemSprite.SortingOrder = 10;
		GameObject objEfx = Instantiate (Resources.Load("WindBuff"), itemSprite.transform.position, Quaternion.identity) as GameObject;
		objEfx.transform.parent = itemSprite.transform;
		if (itemTween != null) {
			itemTween.pause ();
		}
		Go.killAllTweensWithTarget (itemSprite.transform);
		Go.to (itemSprite,0.2f, new GoTweenConfig()
			.colorProp ("color", new Color (0, 0, 0, 1), true)
			.setEaseType (GoEaseType.BackInOut)
		);
		itemTween = Go.to (itemSprite.transform,0.5f, new GoTweenConfig()
			.vector3Prop ("localPosition", new Vector3(0,80,0), true)
			.setEaseType (GoEaseType.BackInOut));
		Go.to (itemSprite,0.2f, new GoTweenConfig()
			.vector3Prop ("scale", new Vector3(1.25f,1.25f,1.25f), false)
			.setEaseType (GoEaseType.BounceOut));
		Go.Wait (this, 0.7f, (obj) => {
			itemLoot.GlobalAction ();
		});
		Go.to (itemSprite.transform, 0.3f, new GoTweenConfig()
			.scale (new Vector3(0,0,0), false)
			.setEaseType (GoEaseType.SpringOut)
			.setDelay (1)
			.onComplete ((obj) => {
				ItemTakenEvent();
				// The effect is detached before the item sprite is destroyed, so its own stop can
				// play out.
				objEfx.transform.parent = null;
				objEfx.GetComponent<CFX_AutoDestructShuriken>().ManualStop();

				// The portal event is raised only on a boss floor.
				if(GameController.Instance.dungeonLevel.floor.floorType == DUNGEONFLOORTYPE.boss){
					BossController.Instance.AddPortalEvent();
				}

				Destroy (itemSprite.gameObject);
			})
		);
	}
}
