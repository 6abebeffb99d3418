/*
 * Runs the dungeon inventory panel. It responds to messenger events to open and close the panel,
 * show a chosen item's details, and salvage, use, equip or target-cast the item held in
 * ButtonGameItem.selectedItem. Opening clears the selection, renders every backpack slot and
 * slides the panel in after a short Invoke delay. Closing slides it out, and a second Invoke
 * finishes hiding it and raises InventoryClosed. Most actions close the panel first, then play Go
 * tweens and pooled effects whose delayed callbacks consume the item and notify GameController.
 * isButtonBlocked, set together with the one on ControllerSkills, keeps the bag from reopening
 * while a salvage plays out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;
using I2.Loc;

public class ControllerItemsMenu : MonoBehaviour {
/// <summary>
/// Backing field for Instance. It is filled lazily by the getter and replaced or cleared by
/// OnEnable and OnDisable.
/// </summary>
static ControllerItemsMenu _instance;
public delegate void Callback();
public delegate void Callback<T>(T arg);
[SerializeField]
GameObject btn_craft;
[SerializeField] List<tk2dTextMesh> list_menuTextMeshes;
[SerializeField] List<tk2dBaseSprite> list_shadowSprites;

[SerializeField] GameObject obj_menu;
[SerializeField] GameObject obj_type;
[SerializeField] tk2dSprite spr_type;
public List<Button_listener> buttons;
/// <summary>
/// Each event starts with an empty delegate, so raising it needs no null check even when nothing
/// has subscribed.
/// </summary>
public event Callback ClickBagEvent = delegate {};
public event Callback UseItemEvent = delegate {};
public event Callback InventoryClosed = delegate {};
/// <summary>
/// Backpack slots. Awake indexes the first six directly, so this list must hold at least six
/// entries.
/// </summary>
public List<ButtonGameItem> list_btnItems = new List<ButtonGameItem>();
/// <summary>
/// Equipped slots. EquipItem and EquipLeftHand search them by equipType (Relic, LeftHand,
/// RightHand).
/// </summary>
public List<ButtonGameItem> list_btnEquipItems = new List<ButtonGameItem>();
/// <summary>
/// Set at the start of event_closeMenuItems and cleared only when event_completeCloseMenu runs 0.25
/// s later.
/// </summary>
public bool isClosing;
[SerializeField]
BoxCollider boxCollider;
	[SerializeField] tk2dTextMesh tMesh_selectTarget;
/// <summary>
/// While true, event_openItems still plays its sound and raises ClickBagEvent but does not open the
/// panel. A salvage sets this for its duration.
/// </summary>
public bool isButtonBlocked;
/// <summary>
/// True from OpenMenu until the close completion callback runs.
/// </summary>
public bool isMenuWorking;
/// <summary>
/// Returns the cached component. If none is cached, it searches the scene, and if the scene has
/// none it creates a new GameObject carrying the component.
/// </summary>
public static ControllerItemsMenu Instance
{
    get
    {
        if (_instance == null)
        {
            _instance = GameObject.FindObjectOfType<ControllerItemsMenu>();
            if (_instance==null) {
				_instance = new GameObject("ControllerItemsMenu").AddComponent<ControllerItemsMenu>();
			}
        }
        return _instance;
    }
    set { _instance = value; }
}


	/// <summary>
	/// Registers this component as the instance and subscribes every messenger handler. OnDisable
	/// undoes each subscription one for one.
	/// </summary>
	void OnEnable() {
		Instance = this;
		Messenger.AddListener("event_DropItem", new global::Callback(event_DropItem));		
		Messenger.AddListener("event_useItem", new global::Callback(event_useItem));
		Messenger.AddListener("event_openItems", new global::Callback(event_openItems));
		Messenger.AddListener("event_closeMenuItems", new global::Callback(event_closeMenuItems));
		Messenger.AddListener<ItemData>("event_renderItemInfo", new global::Callback<ItemData>(event_renderItemInfo));
		Messenger.AddListener("event_craftMenu", new global::Callback(eventCraftMenu));	
	}

	void OnDisable() {
		// Clearing the instance makes the next getter access search the scene again or create a
		// new object.
		Instance = null;
		// Each removal passes a new delegate for the same method on this instance, which compares
		// equal to the delegate added in OnEnable.
		Messenger.RemoveListener("event_DropItem", new global::Callback(event_DropItem));
		Messenger.RemoveListener("event_useItem", new global::Callback(event_useItem));
		Messenger.RemoveListener("event_openItems", new global::Callback(event_openItems));
		Messenger.RemoveListener("event_closeMenuItems", new global::Callback(event_closeMenuItems));
		Messenger.RemoveListener<ItemData>("event_renderItemInfo", new global::Callback<ItemData>(event_renderItemInfo));
		Messenger.RemoveListener("event_craftMenu", new global::Callback(eventCraftMenu));		
	}

	/// <summary>
	/// Starts the panel closing, then waits 0.1 s before pushing the craft menu.
	/// </summary>
	void eventCraftMenu()
	{
		event_closeMenuItems();
		Go.Wait(this, 0.1f, (obj) => {
			GlobalController.Instance.AddMenu("MenuCraft",null,true,"Menus");
		});
	}

	
	/// <summary>
	/// Sets the title colours, then turns the saved sack type into a count of usable slots: small
	/// gives 4, medium 5, big 6. Under isPax the sack is forced to big and written back into the
	/// saved statistics.
	/// </summary>
	void Awake () {
		list_menuTextMeshes[0].color = new Color(0.19607843f,  0.09803922f,   0f, 1f);
		list_menuTextMeshes[1].color = new Color( 1f,1f,1f, 1f);   


		// Stays 0 if the sack type matches none of the three cases. The loop below then
		// initializes all six slots as unavailable.
		int sackTypeInt = 0;
		if (GlobalController.Instance.isPax)
		{
			DataController.CurrentData.gameStatistics.data.sackType = SACKTYPE.big;
		}
		switch (DataController.CurrentData.gameStatistics.data.sackType) {
		case SACKTYPE.small:
			HeroGui.use.ChangeBagType(0);
			sackTypeInt = 4;
			break;
		case SACKTYPE.medium:
			HeroGui.use.ChangeBagType(1);
			sackTypeInt = 5;
			break;
		case SACKTYPE.big:
			HeroGui.use.ChangeBagType(2);
			sackTypeInt = 6;
			break;
		}

		// For example, a medium sack gives 5, so slots 0 to 4 get Initialize(true) and slot 5 gets
		// Initialize(false).
		for (int i = 0; i < 6; i++) {
			if (i < sackTypeInt) {
				list_btnItems[i].Initialize(true);
			} else {
				list_btnItems[i].Initialize(false);
			}	
		}
	}


	/// <summary>
	/// Starts a salvage. It closes the panel and blocks both this menu and ControllerSkills. It
	/// then waits 0.3 s, just past the 0.25 s close slide, before running the salvage animation.
	/// </summary>
	void event_DropItem() {
		boxCollider.enabled = true;
		event_closeMenuItems();
		Instance.isButtonBlocked = true;
		ControllerSkills.Instance.isButtonBlocked = true;
		Go.Wait(this,0.3f, (obj) => {
			eventProceedDropItem();
		});
	}


	/// <summary>
	/// Plays the salvage. It hides both action buttons, resets the info text and spawns a dummy
	/// sprite of the selected item. The item is consumed at once, the sprite is animated above the
	/// hero, and after 2 s a class-coloured flow carries an energy charge to the hero bar.
	/// </summary>
	void eventProceedDropItem() {
		SoundManager.PlaySFX("salvage_item", false, 0f, 1f, 1f, default(Vector3), null, SoundDuckingSetting.OnlyDuckMusic, 0.7f, 1f);
		// The charge defaults to 0.2 and stays there only for non-artifact, non-left-hand items
		// whose merge flag is true. For example, a plain item with merge false yields 0.6.
		float toAdd = 0.2f;
		
		Go.to(buttons[1].transform,0.2f, new GoTweenConfig().scale(0).setEaseType(GoEaseType.BackIn).onComplete(obj => {
			buttons[1].gameObject.SetActive(false);
		}));
		
		Go.to(buttons[2].transform,0.2f, new GoTweenConfig().scale(0).setEaseType(GoEaseType.BackIn).onComplete(obj => {
			buttons[2].gameObject.SetActive(false);
		}));
		
		event_renderItemInfo(null);
		

		Transform itemObj = null;
		// If spawning from the DungeonMisc_pool pool throws, the exception message is logged and
		// the dummy is instantiated from the Resources prefab instead.
		try 
		{
			itemObj = PoolManager.Pools["DungeonMisc_pool"].Spawn("item_dummy", new Vector3(0f,0f,0f), Quaternion.identity) as Transform;
		}
		catch (System.Exception ex)
		{
			Debug.Log(ex.Message);
			itemObj = Instantiate(Resources.Load("Prefabs/item_dummy"), new Vector3(0f,0f,0f), Quaternion.identity) as Transform;
		}
		if (ButtonGameItem.selectedItem!=null)
		{
			if (ButtonGameItem.selectedItem.item!=null)
			{
				// Uses picID as the sprite name when present. Otherwise it builds the name as
				// "item_" plus the item id.
				if (ButtonGameItem.selectedItem.item.picID!=null)
				
				{
					itemObj.GetComponent<tk2dBaseSprite>().SetSprite(GlobalController.Instance.sprDatas["Collection_dungeonItems"],ButtonGameItem.selectedItem.item.picID);
				}
				else
				{
					itemObj.GetComponent<tk2dBaseSprite>().SetSprite(GlobalController.Instance.sprDatas["Collection_dungeonItems"],"item_"+ButtonGameItem.selectedItem.item.id);
				}
				
				// The outer try guards only the scheduling. Errors from MinusItem itself happen
				// 0.01 s later and are caught inside the callback.
				try
				{
					Go.Wait(this, 0.01f, obj =>
					        	{
						try 
						{
							ButtonGameItem.selectedItem.MinusItem(true);
							
						}
						catch (System.NullReferenceException ex)
						{
							Debug.Log("ERROR"+ex.Message);
							
						}
					});
				}
				catch (System.NullReferenceException ex)
				{
					Debug.Log("ERROR"+ex.Message);
					
				}
				
				// toAdd is captured by the closures below and applied to the hero bar only after
				// the 2 s wait and the flow flight.
				if (ButtonGameItem.selectedItem.item.dungeonItemType == DUNGEONITEMTYPE.artifact) {
					toAdd = 1f;
				} else if (ButtonGameItem.selectedItem.item.dungeonItemType == DUNGEONITEMTYPE.leftHand) {
					toAdd = 0.6f;
				} else {
					if (!ButtonGameItem.selectedItem.item.merge) {
						toAdd = 0.6f;
					}
				}
				
				var sprite = itemObj.GetComponent<tk2dBaseSprite>();
				sprite.color = new Color(0f,0f,0f,1);
				sprite.renderer.sortingLayerName = "efx";
				sprite.SortingOrder = 1;
				// The dummy starts just above the hero at half scale. The rise tween that follows
				// moves it 200 units up relative to that start while a separate tween grows it to
				// full scale.
				itemObj.position = HeroGui.use.hero_place.position+new Vector3(5,30f,0f);
				itemObj.localScale = new Vector3(0.5f,0.5f,0.5f);
				
				Go.to(itemObj, 0.6f, new GoTweenConfig().vector3Prop("position", new Vector3(0f,200f,0f),true).setEaseType(GoEaseType.SineIn).onComplete(mObj => 
				      {
					
					Go.to(itemObj,0.5f, new GoTweenConfig().shake(new Vector3(Random.Range(-5f,5f),Random.Range(-5f,5f),0), GoShakeType.Position, 1).setEaseType(GoEaseType.ExpoIn).setDelay(0.1f));
					
					// When the rise ends, the sprite shakes and a salvage burst is spawned at its
					// current position.
					PoolManager.Pools[POOLTYPES.pool_fx.ToString()].Spawn("ItemSalvageBoom", itemObj.transform.position, Quaternion.identity);
					
				}));
				Go.to(itemObj,0.8f, new GoTweenConfig().scale(1f).setEaseType(GoEaseType.BackOut));
				HeroDummy.Instance.AnimationTrigger("spell");
				PoolManager.Pools["pool_fx"].Spawn("effect_itemUse", HeroGui.use.hero_place.position+new Vector3(-10f,100f,0f), Quaternion.identity);
				HeroDummy.Instance.BlinkHero();
				// After 2 s the dummy is despawned if still active. A flow effect chosen by hero
				// class then flies from the dummy's last position to the energy emitter.
				Go.Wait(this, 2f, sparks => {
					if (itemObj!=null)
						if (itemObj.gameObject.activeSelf)
							itemObj.GetComponent<ObjectPoolHandler>().ManualDespawn();
					string flow = returnFlowID(DataController.CurrentData.current_hero.heroclass);
					Transform newFlow = PoolManager.Pools["pool_fx"].Spawn(flow, itemObj.position, Quaternion.identity) as Transform;
					Go.to(newFlow, 0.65f, new GoTweenConfig().position(HeroBar.Instance.energyEmitterPosition.position).setEaseType(GoEaseType.SineIn).setDelay(0.1f).onComplete(emitObj => {
						// The charging tip is shown only the first time, and the game state
						// records that it has been seen.
						bool isAcivated = DataController.CurrentData.GetGameState("tip_charging", false);
						if (!isAcivated)
						{
							GlobalController.Instance.AddMenu("tip_charging",null,false,"Menus");
							DataController.CurrentData.SetGameState("tip_charging", true);
						}
						
						HeroBar.Instance.AddCharge(toAdd);
					}));
				});
			}
			else 
			{
				Debug.Log("Nulled");
				
			}
		} 
		else
		{
			if (itemObj!=null)
				if (itemObj.gameObject.activeSelf)
					PoolManager.Pools["DungeonMisc_pool"].Despawn(itemObj);
		}
		// Unblocking is timed from this call, so the buttons unlock 0.25 s in, while the 2 s
		// salvage animation is still running.
		Go.Wait(this,0.25f, (objw) => {
			Instance.isButtonBlocked=false;
			ControllerSkills.Instance.isButtonBlocked = false;
		});
	}

	/// <summary>
	/// Maps a hero class to a flow effect name in the fx pool. Bard, Demoness and Werewolf share
	/// green, and any unlisted class falls back to yellow like Paladin.
	/// </summary>
	string returnFlowID(HEROCLASS _class) {
		switch (_class) { 
		case HEROCLASS.Paladin:
			return "efx_yellowFlow";
		case HEROCLASS.Vampire:
			return "efx_redFlow";
		case HEROCLASS.Witch:
			return "efx_blueFlow";
		case HEROCLASS.Bard:
			return "efx_greenFlow";
		case HEROCLASS.Demoness:
			return "efx_greenFlow";
		case HEROCLASS.Werewolf:
			return "efx_greenFlow";
		default:
			return "efx_yellowFlow";
		}
	}

	/// <summary>
	/// Finds a slot for an incoming item. It first looks for a slot already holding the same id,
	/// but only when the incoming item's merge flag is true. Otherwise it takes the first empty
	/// slot whose CheckAllowance passes, and returns null if neither search matches. For example,
	/// an item with merge false whose id is already in slot 2 is placed in the first allowed empty
	/// slot instead.
	/// </summary>
	public ButtonGameItem checkPossiblePlaceForItem(ItemData _item) {
		ButtonGameItem result = null;
		result = list_btnItems.Find(bitem=>bitem.item!=null&&bitem.item.id==_item.id&&_item.merge);
		if (result!=null)
		{
			return result;
		}
		result = list_btnItems.Find(bitem=>bitem.item==null&&bitem.CheckAllowance());
		return result;
	}


	/// <summary>
	/// Dispatches on the selected item's use type. Any type not listed here (for example single or
	/// singleFriendly) enters target selection. Only a missing item is guarded, so selectedItem
	/// itself must be set.
	/// </summary>
	void event_useItem() {
		if (ButtonGameItem.selectedItem.item==null)
		{
			return;
		}
		if (ButtonGameItem.selectedItem.item.dungeonItemUseType==DUNGEONITEMUSETYPE.selfSkill)
		{
			PerformItemUse();
		}
		else if (ButtonGameItem.selectedItem.item.dungeonItemUseType==DUNGEONITEMUSETYPE.alchemy)
		{			
			PerformOpenAlchemy();
		}
		else if (ButtonGameItem.selectedItem.item.dungeonItemUseType==DUNGEONITEMUSETYPE.equipArtifact)
		{			
			EquipItem();
		}
		else if (ButtonGameItem.selectedItem.item.dungeonItemUseType==DUNGEONITEMUSETYPE.equipLeft)
		{			
			EquipLeftHand();
		}
		else
		{			
			StartCoroutine(event_coChooseTarget());
		}

		
	}

	/// <summary>
	/// Moves the selected item into the Relic slot and takes it out of its backpack slot. A
	/// previously equipped relic is dropped rather than returned to the bag.
	/// </summary>
	void EquipItem() {
		ButtonGameItem equipBtn = Instance.list_btnEquipItems.Find(_equipBtn=>_equipBtn.equipType==EQUIPTYPE.Relic);
		ItemData oldItem = equipBtn.item;
		equipBtn.SetItemEquipSlot(ButtonGameItem.selectedItem.item);
		ButtonGameItem.selectedItem.item.InitializeItemData();
		ButtonGameItem.selectedItem.MoveFromSlot();
		if (oldItem!=null)
		{
			oldItem.DropItem();
		}
		if (ButtonGameItem.selectedItem!=null)
		{
			ButtonGameItem.selectedItem.RenderButton();
		}
		
		event_renderItemInfo(null);
		// The back-link from the equipped item to its button is set 0.2 s later, after the slot
		// changes above have run.
		Go.Wait(this,0.2f,(obj) => {
			equipBtn.item.btnItem=equipBtn;
		});
		
	}

	/// <summary>
	/// Swaps the selected item into the LeftHand slot. If the right-hand item is two-handed, the
	/// swap is refused with an error animation.
	/// </summary>
	void EquipLeftHand() {
		ButtonGameItem equipBtn = Instance.list_btnEquipItems.Find(_equipBtn=>_equipBtn.equipType==EQUIPTYPE.LeftHand);
		ItemData oldItem = equipBtn.item;
		ButtonGameItem mainHand = Instance.list_btnEquipItems.Find(_equipBtn=>_equipBtn.equipType==EQUIPTYPE.RightHand);
		if (mainHand.item.isTwoHanded)
		{
			equipBtn.AnimateErrorEquip();
			return;
		}
		
		equipBtn.SetItemEquipSlot(ButtonGameItem.selectedItem.item);
		ButtonGameItem.selectedItem.item.InitializeItemData();
		ButtonGameItem.selectedItem.MoveFromSlot();
		// The replaced left-hand item is dropped, then added back into the backpack slot just
		// vacated with amount 1. The info panel then shows that old item.
		if (oldItem!=null)
		{
			oldItem.DropItem();
			ButtonGameItem.selectedItem.AddItem(oldItem, 1);
		}
		ButtonGameItem.selectedItem.RenderButton();
		
		event_renderItemInfo(oldItem);

		Go.Wait(this,0.2f,(obj) => {
			equipBtn.item.btnItem = equipBtn;
		});
		
	}

	/// <summary>
	/// The collider is enabled before the panel closes, and the use runs as a coroutine so it can
	/// wait for the close.
	/// </summary>
	void PerformItemUse() {
		boxCollider.enabled = true;
		event_closeMenuItems();
		StartCoroutine(coItemUse());
	}

	void PerformOpenAlchemy() {
		event_closeMenuItems();
		// The enchant menu receives the selected slot button under the key "item".
		Hashtable hash = new Hashtable();
		hash.Add("item",ButtonGameItem.selectedItem);
		GlobalController.Instance.AddMenu("Menu_EnchantItem",hash,true,"Menus");
	}

	/// <summary>
	/// Enters targeting mode. It hides the panel body, every slot and every action button, and
	/// pulses the select-target text indefinitely (ping-pong with -1 iterations). Every
	/// SkillReciever is signalled to show itself as a target.
	/// </summary>
	IEnumerator event_coChooseTarget() {
		obj_menu.SetActive(false);
		Go.killAllTweensWithTarget(tMesh_selectTarget);
		tMesh_selectTarget.gameObject.SetActive(true);
		Go.to(tMesh_selectTarget, 1f, new GoTweenConfig().colorProp("color", new Color(0f,0f,0f,1f),true).setEaseType(GoEaseType.SineInOut).setIterations(-1,GoLoopType.PingPong));
		for (int i = 0 ; i < list_btnItems.Count; i++) {
			list_btnItems[i].gameObject.SetActive(false);
		}
		for (int i = 0; i < SkillReciever.SkillRecievers.Count; i++) {
			SkillReciever.SkillRecievers[i].selfSignalOpenAction.Invoke();
		}
		
		for (int i = 0 ; i < buttons.Count; i++) {
			buttons[i].gameObject.SetActive(false);
		}
		// Skips one frame, then waits for the mouse button from the click that started targeting
		// to be released, so that same press is not read as a pick.
		yield return 0;
		while (Input.GetMouseButton(0)) {
			yield return null;
		}
		while (true) {
			// A left click that hits the creature layer uses the item on that receiver and closes
			// the panel. A left click on empty space, or any right click, cancels back to the open
			// menu.
			if (Input.GetMouseButtonDown(0)) {
				Ray r = Camera.main.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit;
				if (Physics.Raycast(r, out hit, Mathf.Infinity, LayerMask.GetMask("creature"))) {
					
					CreatureSelected(hit.collider.GetComponent<SkillReciever>());
					ReturnToMenu(true);
					
				} else {
					ReturnToMenu(false);
				}
				break;
			}
			if (Input.GetMouseButtonDown(1)) {
				ReturnToMenu(false);
				break;
			}
			yield return 0;
		}
	}

	/// <summary>
	/// Restores the hero's draw layer for singleFriendly items and tells every receiver to leave
	/// targeting mode. It then closes the panel when endClose is true, or reopens the menu
	/// otherwise, which clears the selection.
	/// </summary>
	private void ReturnToMenu(bool endClose = false) {
		if (ButtonGameItem.selectedItem.item.dungeonItemUseType==DUNGEONITEMUSETYPE.singleFriendly)
		{
			HeroDummy.Instance.SetDrawLayer(2, 2);
		}
		
		for (int i = 0; i < SkillReciever.SkillRecievers.Count; i++) {
			SkillReciever.SkillRecievers[i].selfSignalCloseAction.Invoke();
		}
		if (!endClose) {
			OpenMenu();
		} else {
			event_closeMenuItems();
		}
	}


	/// <summary>
	/// Applies the selected item to a chosen receiver. It rejects a null receiver, single-type
	/// items aimed at the hero, and receivers that fail CheckAllowToUse. The caller still closes
	/// the panel after any of these rejections.
	/// </summary>
	void CreatureSelected(SkillReciever c) {
		if (c == null)
		{
			Debug.Log("No SKILL RECIEVER");
			return;
		}

		// The slot and its data are captured now, so the delayed callbacks act on this item even
		// if selectedItem changes before they run.
		ButtonGameItem sk = ButtonGameItem.selectedItem;

		ItemData data = ButtonGameItem.selectedItem.item;
		if (sk.item.dungeonItemUseType==DUNGEONITEMUSETYPE.single&&c.GetComponent<ObjectHero>()!=null)
		{
			return;
		}
		if (!data.CheckAllowToUse(c)) return;
		// For a self effect, the receiver is signalled at 0.25 s and the item consumed at 0.26 s.
		// For a throw, the signal comes at 0.2 s, when the 0.3 s projectile is still in flight,
		// and consumption at 0.26 s. Other cast types reach only the 0.3 s ObjectUsedEvent.
		if (sk.item.itemCastType==ITEMCASTTYPE.selfEffect)
		{
			UseEffectSpell(HeroGui.use.hero_place.position);
			Go.Wait(this,0.25f,obj => {
				c.selfSignalAction(new ItemEventArguments(data));
			});
			Go.Wait(this,0.26f,obj => {
				sk.MinusItem(false);
			});
		}
		else if (sk.item.itemCastType==ITEMCASTTYPE.throwEffect)
		{
			UseEffectThrow(c.transform.position);
			Go.Wait(this,0.2f,obj => {
				c.selfSignalAction(new ItemEventArguments(data));
			});
			Go.Wait(this,0.26f,obj => {
				sk.MinusItem(false);
			});
		}
		Go.Wait(this,0.3f, obj => {
			GameController.Instance.ObjectUsedEvent();
		});
	}

	/// <summary>
	/// Plays the item-use visual at pos. It does nothing without a selected slot holding an item.
	/// </summary>
	public void UseEffectSpell(Vector3 pos) {
		if (ButtonGameItem.selectedItem==null)
		{
			return;
		}
		if (ButtonGameItem.selectedItem.item==null)
		{
			return;
		}
		Transform itemObj = PoolManager.Pools["DungeonMisc_pool"].Spawn("item_dummy", new Vector3(0f,0f,0f), Quaternion.identity) as Transform;
		
		if (ButtonGameItem.selectedItem.item.picID!=null)
		{
			itemObj.GetComponent<tk2dBaseSprite>().SetSprite(GlobalController.Instance.sprDatas["Collection_dungeonItems"],ButtonGameItem.selectedItem.item.picID);
		}
		else
		{
			itemObj.GetComponent<tk2dBaseSprite>().SetSprite(GlobalController.Instance.sprDatas["Collection_dungeonItems"],"item_"+ButtonGameItem.selectedItem.item.id);
		}
		
		SoundManager.PlaySFX("use_item");
		var sprite = itemObj.GetComponent<tk2dBaseSprite>();
		sprite.color = new Color(0f,0f,0f,1);
		sprite.renderer.sortingLayerName = "gui";
		sprite.SortingOrder = 1;
		itemObj.position = pos+new Vector3(5,30f,0f);
		
		// The sprite rises 200 units relative to its start. From 0.8 s its alpha is lowered by 1
		// over 0.1 s, and the sprite is despawned when that fade ends.
		Go.to(itemObj, 0.6f, new GoTweenConfig().vector3Prop("localPosition", new Vector3(0f,200f,0f),true).setEaseType(GoEaseType.SineIn));
		Go.to(itemObj.GetComponent<tk2dBaseSprite>(), 0.1f, new GoTweenConfig().colorProp("color", new Color(0f,0f,0f,-1f),true).setEaseType(GoEaseType.SineIn).setDelay(0.8f).onComplete(obj2 => {
			itemObj.GetComponent<ObjectPoolHandler>().ManualDespawn();
		}));
		HeroDummy.Instance.AnimationTrigger("spell");
		PoolManager.Pools["pool_fx"].Spawn("effect_itemUse", pos+new Vector3(-10f,100f,0f), Quaternion.identity);
		HeroDummy.Instance.BlinkHero();
	}

	/// <summary>
	/// Throws a projectile sprite from the hero toward pos. The sprite is the item's ammoID, or
	/// "item_" plus its id when ammoID is empty.
	/// </summary>
	void UseEffectThrow(Vector3 pos) {
		string ammoType = ButtonGameItem.selectedItem.item.ammoID;
		if (ammoType == string.Empty) ammoType = "item_" + ButtonGameItem.selectedItem.item.id;

		string endID = ButtonGameItem.selectedItem.item.throwHitSoundEnd;

		// A non-zero shootDelayTime plays the mortar sound and delays the launch by that many
		// seconds. Otherwise the axe sound plays and the launch is immediate. Both branches then
		// build the same projectile.
		if (ButtonGameItem.selectedItem.item.shootDelayTime != 0) {
			SoundManager.PlaySFX("dwarf_mortar_shoot");
			Go.Wait(this, ButtonGameItem.selectedItem.item.shootDelayTime, _obj => {
				Transform itemObj = PoolManager.Pools["DungeonMisc_pool"].Spawn("item_dummy",new Vector3(0f, 0f, 0f),Quaternion.identity) as Transform;
				itemObj.GetComponent<ObjectPoolHandler>().INI(0.31f,"DungeonMisc_pool");
				itemObj.GetComponent<tk2dBaseSprite>().renderer.sortingLayerName = "gui";
				itemObj.GetComponent<tk2dBaseSprite>().SetSprite(GlobalController.Instance.sprDatas["Collection_dungeonItems"],ammoType);
				itemObj.GetComponent<tk2dBaseSprite>().color = new Color(0f,0f,0f,1);
				itemObj.position = HeroGui.use.hero_place.position+new Vector3(0f,30f,0f);
				HeroDummy.Instance.AnimationTrigger("spell");
				// The projectile ends 50 units below the target, spinning one full turn over 0.3
				// s. The scale tween grows it by 0.25 and back in two ping-pong iterations.
				Go.to(itemObj, 0.3f, new GoTweenConfig().vector3Prop("position", pos-new Vector3(0f,50f,0f),false).setEaseType(GoEaseType.QuadIn).rotation(new Vector3(0f,0f,-360),true).onComplete(obj2 => itemObj.GetComponent<ObjectPoolHandler>().ManualDespawn()));
				Go.to(itemObj, 0.15f, new GoTweenConfig().vector3Prop("localScale", new Vector3(0.25f, 0.25f, 0.25f), true).setEaseType(GoEaseType.QuadInOut).setIterations(2, GoLoopType.PingPong));
				// The optional hit sound plays at 0.3 s, when the flight tween finishes.
				Go.Wait(this, 0.3f, s => {
					
					if (endID != string.Empty) SoundManager.PlaySFX(endID);
				});
			});
		} else {
			SoundManager.PlaySFX("axeThrow");
			Transform itemObj = PoolManager.Pools["DungeonMisc_pool"].Spawn("item_dummy",new Vector3(0f, 0f, 0f),Quaternion.identity) as Transform;
			itemObj.GetComponent<ObjectPoolHandler>().INI(0.31f,"DungeonMisc_pool");
			itemObj.GetComponent<tk2dBaseSprite>().renderer.sortingLayerName = "gui";
			itemObj.GetComponent<tk2dBaseSprite>().SetSprite(GlobalController.Instance.sprDatas["Collection_dungeonItems"],ammoType);
			itemObj.GetComponent<tk2dBaseSprite>().color = new Color(0f,0f,0f,1);
			itemObj.position = HeroGui.use.hero_place.position+new Vector3(0f,30f,0f);
			HeroDummy.Instance.AnimationTrigger("spell");
			Go.to(itemObj, 0.3f, new GoTweenConfig().vector3Prop("position", pos-new Vector3(0f,50f,0f),false).setEaseType(GoEaseType.QuadIn).rotation(new Vector3(0f,0f,-360),true).onComplete(obj2 => itemObj.GetComponent<ObjectPoolHandler>().ManualDespawn()));
			Go.to(itemObj, 0.15f, new GoTweenConfig().vector3Prop("localScale", new Vector3(0.25f, 0.25f, 0.25f), true).setEaseType(GoEaseType.QuadInOut).setIterations(2, GoLoopType.PingPong));
			Go.Wait(this, 0.3f, s => {
				
				if (endID != string.Empty) SoundManager.PlaySFX(endID);
			});
		}

		
	}

	/// <summary>
	/// Uses a self-skill item. When its isMergeMenu flag is set and the slot holds more than one,
	/// it opens the quantity prompt with the slot button and stops here.
	/// </summary>
	IEnumerator coItemUse() {
		ButtonGameItem item = ButtonGameItem.selectedItem;
		if (item.item != null && item.item.isMergeMenu && item.amount > 1) {
			Hashtable hash = new Hashtable();
			hash.Add("button", item);
			GlobalController.Instance.AddMenu("tip_howmuch",hash,false,"Menus");
			yield break;
		}
		yield return new WaitForSeconds(0.25f);
		UseEffectSpell(HeroGui.use.hero_place.position);
		// The id is read from the slot before MinusItem runs. The effect is then applied 0.8 s
		// later through the separate ItemData that ReturnNewItem gives back.
		ItemData newitem  = GlobalController.Instance.ReturnNewItem(item.item.id);
		item.MinusItem(false);
		yield return new WaitForSeconds(0.8f);
		ItemUsed(newitem); 
		
	}

	/// <summary>
	/// Same timing as coItemUse: the visual after 0.25 s, then the effect after a further 0.8 s,
	/// applied with the chosen amount val.
	/// </summary>
	public IEnumerator coItemUseAfterMerge(ButtonGameItem item, int val) {
		yield return new WaitForSeconds(0.25f);
		UseEffectSpell(HeroGui.use.hero_place.position);
		
		yield return new WaitForSeconds(0.8f);
		ItemUsedAfterMerge(item, val);
	}


	/// <summary>
	/// Applies the merged action for val units and raises the use events. Only after that does it
	/// remove val units from the slot, so btn_item.item is still set when the action runs.
	/// </summary>
	void ItemUsedAfterMerge(ButtonGameItem btn_item, int val)
	{
		if (btn_item.item==null)
		{
			return;
		}
		boxCollider.enabled = true;
		btn_item.item.GlobalActionMerged(val);
		UseItemEvent();
		GameController.Instance.ObjectUsedEvent();
		
		btn_item.MinusItem(val);
	}


	/// <summary>
	/// A null ItemData is ignored, so none of the use events fire.
	/// </summary>
	void ItemUsed(ItemData data) {
		if (data==null)
		{
			return;
		}
		boxCollider.enabled = true;
		data.GlobalAction();
		UseItemEvent();
		GameController.Instance.ObjectUsedEvent();
	}

	
	/// <summary>
	/// The sound and ClickBagEvent fire even while buttons are blocked. Only the opening itself is
	/// skipped.
	/// </summary>
	void event_openItems() {
		SoundManager.PlaySFX("sfx_bagOpen(2)");
		ClickBagEvent();
		if (isButtonBlocked) {
			return;
		}
		OpenMenu();
		
	}


	/// <summary>
	/// Resets and shows the panel. The craft button appears when crafting is available or under
	/// isPax. The selection and target prompt are cleared and the shadows fade in. Default texts
	/// are set, every slot is activated and re-rendered, and the slide-in is scheduled.
	/// </summary>
	private void OpenMenu() {
		isMenuWorking = true;
		if (DataController.CurrentData.gameStatistics.data.isCraftAvailable)
		{
			btn_craft.gameObject.SetActive(true);
		}
		else 
		{
			btn_craft.gameObject.SetActive(false);
		}
		
		if (GlobalController.Instance.isPax){
			btn_craft.gameObject.SetActive(true);
		}
		
		ButtonGameItem.selectedItem = null;
		obj_menu.SetActive(true);
		Go.killAllTweensWithTarget(tMesh_selectTarget);
		tMesh_selectTarget.color = new Color(1f,1f,1f, 0);
		tMesh_selectTarget.gameObject.SetActive(false);

		list_shadowSprites[0].gameObject.SetActive(true);
		Go.to(list_shadowSprites[0], 0.1f,  new GoTweenConfig().colorProp("color", new Color(1f,1f,1f,1f),false).setEaseType(GoEaseType.SineIn));
		list_shadowSprites[1].gameObject.SetActive(true);
		Go.to(list_shadowSprites[1], 0.1f,  new GoTweenConfig().colorProp("color", new Color(1f,1f,1f,0.45f),false).setEaseType(GoEaseType.SineIn));
		
		obj_menu.SetActive(true);
		list_menuTextMeshes[0].text = ScriptLocalization.Get("items/items_leib");
		// maxChars is set to the new text length so the text mesh has room for the whole string.
		list_menuTextMeshes[0].maxChars = list_menuTextMeshes[0].text.Length;
		list_menuTextMeshes[1].text = ScriptLocalization.Get("items/items_tip").ReturnStringColored( HEXCOLORBASE.light);
		list_menuTextMeshes[1].maxChars = list_menuTextMeshes[1].text.Length;
		

		
		obj_type.gameObject.SetActive(false);

		// Only buttons[0] is visible at first. The other two appear once an item is selected.
		buttons[0].gameObject.SetActive(true);
		buttons[1].gameObject.SetActive(false);
		buttons[2].gameObject.SetActive(false);

		
		for (int i = 0; i < list_btnItems.Count; i++) {
			list_btnItems[i].gameObject.SetActive(true);
			list_btnItems[i].RenderButton();
			if (list_btnItems[i].item != null) {
				list_btnItems[i].item.INI();
			}
		}
		
		// The slide-in starts 0.15 s later, after the panel and slots have been activated.
		Invoke("event_completeOpenMenu", 0.15f);
	}

	/// <summary>
	/// Slides the panel up to its open position at y -410.
	/// </summary>
	void event_completeOpenMenu() {
		Go.to(obj_menu.transform, 0.25f, new GoTweenConfig().vector3Prop("localPosition", new Vector3(-55f,-410f,-1f),false).setEaseType(GoEaseType.BackOut));
	}

	/// <summary>
	/// Slides the panel down to y -1100 over 0.25 s. The completion Invoke uses the same 0.25 s, so
	/// the deactivation happens as the slide ends.
	/// </summary>
	void event_closeMenuItems() {
		isClosing = true;
		HeroGui.use.restoreBagColor();
		Go.killAllTweensWithTarget(tMesh_selectTarget);
		tMesh_selectTarget.color = new Color(1f,1f,1f, 0);
		tMesh_selectTarget.gameObject.SetActive(false);
		Go.to(list_shadowSprites[0], 0.2f,  new GoTweenConfig().colorProp("color", new Color(1f,1f,1f,0f),false).setEaseType(GoEaseType.SineIn));
		Go.to(list_shadowSprites[1], 0.2f,  new GoTweenConfig().colorProp("color", new Color(1f,1f,1f,0f),false).setEaseType(GoEaseType.SineIn));
		Go.to(obj_menu.transform, 0.25f, new GoTweenConfig().vector3Prop("localPosition", new Vector3(-55f,-1100f,-1f),false).setEaseType(GoEaseType.SineIn));
		
		
		Invoke("event_completeCloseMenu", 0.25f);
	}

	/// <summary>
	/// Clears the working flags, raises InventoryClosed, and then deactivates the shadows and the
	/// panel.
	/// </summary>
	void event_completeCloseMenu() {
		
		isClosing = false;
		isMenuWorking = false;
		InventoryClosed();
		list_shadowSprites[0].gameObject.SetActive(false);
		list_shadowSprites[1].gameObject.SetActive(false);
		obj_menu.gameObject.SetActive(false);
	}
	void Update () {
		
	}


	/// <summary>
	/// Fills the info area. A null item restores the default title and tip and shrinks both action
	/// buttons away. A non-null item gets its description, tag suffixes on the title, an element
	/// icon and the action buttons that fit it.
	/// </summary>
	void event_renderItemInfo(ItemData item) {

		buttons[1].gameObject.SetActive(false);
		buttons[2].gameObject.SetActive(false);


		if (item == null) {

			list_menuTextMeshes[0].text = ScriptLocalization.Get("items/items_leib");
			list_menuTextMeshes[0].maxChars = list_menuTextMeshes[0].text.Length;
			list_menuTextMeshes[1].text = ScriptLocalization.Get("items/items_tip").ReturnStringColored( HEXCOLORBASE.light);
			list_menuTextMeshes[1].maxChars = list_menuTextMeshes[1].text.Length;



			obj_type.gameObject.SetActive(false);

			Go.to(buttons[1].transform,0.2f, new GoTweenConfig().scale(0).setEaseType(GoEaseType.BackIn).onComplete(obj => {
				buttons[1].gameObject.SetActive(false);
			}));
			
			Go.to(buttons[2].transform,0.2f, new GoTweenConfig().scale(0).setEaseType(GoEaseType.BackIn).onComplete(obj => {
				buttons[2].gameObject.SetActive(false);
			}));
			

		} else {
			// Index 0 of the description is the title and index 1 is the body text.
			string[] _output = item.ReturnDescription(HEXCOLORBASE.light);
			string addTitle = string.Empty;

			// addTitle accumulates tags in a fixed order: artifact or big item, then ammo,
			// durability, for sale and craft. Each step that adds a tag rewrites the title from
			// _output[0].
			if (item.dungeonItemUseType == DUNGEONITEMUSETYPE.equipArtifact) 
				addTitle += " [ " + ScriptLocalization.Get("items/Artifact") + " ]";

			else if (!item.merge){
				addTitle += " [ " + ScriptLocalization.Get("items/BigItem") + " ]";
			}



			list_menuTextMeshes[0].text = _output[0] + addTitle;
			list_menuTextMeshes[0].maxChars = list_menuTextMeshes[0].text.Length;

			if (item.haveAmmo) {
				addTitle += " [ " + ScriptLocalization.Get("items/Ammo") + " ]";
				// The localized tag carries an @AVal placeholder. Here it is replaced by the
				// current ammo count, and in the durability step by the durability string.
				string ammostring = addTitle.Replace("@AVal", item.ReturnAmmo().ToString());
				list_menuTextMeshes[0].text = _output[0] + ammostring;
				list_menuTextMeshes[0].maxChars = list_menuTextMeshes[0].text.Length;
			}
			if (item.haveDurability) {
				addTitle += " [ " + ScriptLocalization.Get("items/Durability") + " ]";
				string ammostring = addTitle.Replace("@AVal", item.ReturnDurabilityString());
				list_menuTextMeshes[0].text = _output[0] + ammostring;
				list_menuTextMeshes[0].maxChars = list_menuTextMeshes[0].text.Length;
			}

			if (item.isForSell) {
				addTitle += " [ " + ScriptLocalization.Get("items/ForSell") + " ]";
				
				list_menuTextMeshes[0].text = _output[0] + addTitle;
				list_menuTextMeshes[0].maxChars = list_menuTextMeshes[0].text.Length;
			}

			if (item.dungeonItemUseType == DUNGEONITEMUSETYPE.alchemy) {
				addTitle += " [ " + ScriptLocalization.Get("items/Craft") + " ]";
				
				list_menuTextMeshes[0].text = _output[0] + addTitle;
				list_menuTextMeshes[0].maxChars = list_menuTextMeshes[0].text.Length;
			}

			list_menuTextMeshes[1].text = _output[1];
			list_menuTextMeshes[1].maxChars = list_menuTextMeshes[1].text.Length;
			list_menuTextMeshes[0].color = new Color(0.15686275f,  0.09803922f,   0.05882353f, 1f);
			obj_type.gameObject.SetActive(true);
			switch (item.element) {
			case ELEMENT.phys:
				spr_type.SetSprite("icon_sword");
				break;
			case ELEMENT.fire:
				spr_type.SetSprite("icon_fire");

				break;
			case ELEMENT.ice:
				spr_type.SetSprite("icon_frost");
				break;
			case ELEMENT.venom:
				spr_type.SetSprite("icon_poison");

				break;
			case ELEMENT.shock:
				spr_type.SetSprite("icon_electro");

				break;
			// An item with element none hides the icon row that was shown just above.
			case ELEMENT.none:
				obj_type.gameObject.SetActive(false);
				break;
			}
			// Action buttons appear only when the selected slot is a backpack slot. buttons[1]
			// appears when the item is salvagable, and buttons[2] when its cast type is not
			// noCast.
			if (ButtonGameItem.selectedItem.equipType==EQUIPTYPE.Backpack)
			{

				if (ButtonGameItem.selectedItem.item.isSalvagable)
				{
					// onInit activates the button and onBegin zeroes its scale, so it grows from 0
					// to full size.
					Go.to(buttons[1].transform,0.2f, new GoTweenConfig().scale(1f).setEaseType(GoEaseType.BackOut).onInit(obj => {
						buttons[1].gameObject.SetActive(true);
						
					}).onBegin(obj => 
					           	{
						buttons[1].transform.localScale = new Vector3(0f,0f,0f);
						
					}));
				}
				

				if (item.itemCastType!=ITEMCASTTYPE.noCast)
				{
					Go.to(buttons[2].transform,0.2f, new GoTweenConfig().scale(1f).setEaseType(GoEaseType.BackOut).onInit(obj => {
						buttons[2].gameObject.SetActive(true);
						
					}).onBegin(obj => 
					           	{
						buttons[2].transform.localScale = new Vector3(0f,0f,0f);
						
					}));
				}
				
				
			}
			
		}
		
	}

}
