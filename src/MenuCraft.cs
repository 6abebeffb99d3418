/*
 * Runs the crafting menu. INI spawns a copy of the current hero beside the NPC point and hides the
 * recipe UI. RenderSlot records the chosen recipe in selectedSlot and shows its name, description
 * and price entries. The "event_Craftitem" message runs checkPrice, pays every price entry and
 * starts timed tweens: ingredients fly into the cauldron, then the result flies back and is added
 * to the inventory. isCrafting blocks new crafts, exits and slot clicks until a delayed call
 * clears it.
 */
using DG.Tweening;
using I2.Loc;

using PathologicalGames;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MenuCraft : Menu_base
{
	/// <summary>
	/// Set in OnEnable and cleared in OnDisable, so it is non-null only while the menu is enabled.
	/// </summary>
	public static MenuCraft Instance;
	[SerializeField]
	private Animator playerHeroAnim;
	/// <summary>
	/// The NPC transform position.
	/// </summary>
	[SerializeField]
	private Transform npcTransformPosition;
	/// <summary>
	/// The cauldron transform.
	/// </summary>
	[SerializeField]
	private Transform CauldronTransform;
	[SerializeField]
	private tk2dTextMesh tMesh_description;
	[SerializeField]
	private tk2dTextMesh tMesh_leib;
	[SerializeField]
	private tk2dTextMesh tmesh_tutor;
	[SerializeField]
	private Transform tr_selecter;
	[SerializeField]
	private Transform tr_buttonCraft;
	[SerializeField]
	private GameObject heroObj;
	[SerializeField]
	private List<CraftPriceLeib> CraftPriceItemList = new List<CraftPriceLeib>();
	private CreatureDummy d;
	/// <summary>
	/// Raised after a successful checkPrice and cleared by a delayed call after the last result
	/// lands. While it is true, crafting, exiting and slot clicks are ignored.
	/// </summary>
	private bool isCrafting = false;
	/// <summary>
	/// Read by checkPrice and by the delayed craft callbacks. Update stops slot clicks while a
	/// craft runs, so the recipe stays the same for the whole sequence.
	/// </summary>
	public ItemReceip selectedSlot;

	/// <summary>
	/// Kept so that RenderSlot can complete the running tween before it starts a new one.
	/// </summary>
	private GoTween SelecterTween;
	private GoTween ButtonTween;
	protected override void OnEnable ()
	{
		base.OnEnable ();
		Messenger.AddListener ("event_Craftitem", event_Craftitem);
		Messenger.AddListener ("event_exitMenuCraft", event_exitMenuCraft);
		Instance = this;
	}

	protected override void OnDisable ()
	{
		base.OnDisable ();
		Messenger.RemoveListener ("event_Craftitem", event_Craftitem);
		Messenger.RemoveListener ("event_exitMenuCraft", event_exitMenuCraft);
		// The hero copy is created anew by each INI, so it is destroyed here to keep copies from
		// piling up across openings.
		Destroy (heroObj);
		Instance = null;
	}

	private void event_exitMenuCraft ()
	{
		// Exit is refused until the craft sequence releases isCrafting.
		if (isCrafting) {
			return;
		}
		Exit ();
	}

	protected override void INI (Hashtable h)
	{
		base.INI (h);
		// The offset is subtracted, so the copy sits at the NPC point plus (10, -45, -1) and is
		// then parented to it.
		heroObj = Instantiate (DungeonObjectManager.Instance.GetMonsterRef (DataController.CurrentData.current_hero.loadResourceID), npcTransformPosition.position - new Vector3 (-10, 45, 1), Quaternion.identity)as GameObject;

		heroObj.transform.parent = npcTransformPosition;
		heroObj.GetComponent<ObjectHero>().isShallow = true;
		heroObj.collider.tag = string.Empty;
		d = heroObj.AddComponent<CreatureDummy> ();
		d.SetDrawLayer(4,40);
		// This Animator receives the triggers from ShowDialog and from the ingredient throws.
		playerHeroAnim = heroObj.GetComponentInChildren<Animator>();
		// This starting state matches the state RenderSlot shows for a recipe that has not been
		// found.
		tMesh_leib.gameObject.SetActive (false);
		tMesh_description.gameObject.SetActive (false);
		tmesh_tutor.gameObject.SetActive (true);
		tr_buttonCraft.gameObject.SetActive (false);
		tr_selecter.gameObject.SetActive (false);
		for (int i = 0; i<CraftPriceItemList.Count; i++) {
			CraftPriceItemList [i].gameObject.SetActive (false);
		}
	}

	private void event_Craftitem ()
	{
		if (isCrafting) {
			return;
		}
		// checkPrice shows its own dialog on failure, so nothing is paid and the lock stays down.
		if (!checkPrice ()) {
			return;
		}
		isCrafting = true;
		for (int i = 0; i<CraftPriceItemList.Count; i++) {
			// The for variable is shared across iterations, so the lambdas need this per-iteration
			// copy to throw the right sprite.
			int j = i;
			// Every entry is paid at once, but the throws are staggered: entry j starts at
			// j*0.35+0.01 s. For example, three entries start at 0.01, 0.36 and 0.71 s.
			CraftPriceItemList [j].Pay ();

			Go.Wait (this, j * 0.35f + 0.01f, obj => {

				playerHeroAnim.SetTrigger ("Attacking_event");
				var pos = npcTransformPosition.position;
				// The arc starts 100 units above the NPC, bends through the point (150, 350) from
				// it and ends at the cauldron.
				var path = new GoSpline (new List<Vector3> () {
					pos + new Vector3 (0, 100, 0),
					pos + new Vector3 (150, 350, 0),
					CauldronTransform.position
				}, false);

				var objItem = PoolManager.Pools ["DungeonMisc_pool"].Spawn ("item_dummy");
				var spr = objItem.GetComponent<tk2dSprite> ();
				spr.color = new Color (0, 0, 0, 1);
				spr.SetSprite (CraftPriceItemList [j].spriteID);
				spr.SortingOrder = 5;
				spr.GetComponent<Renderer>().sortingLayerID = 4;
				objItem.transform.position = path.nodes [0];

				Go.to (objItem, 0.75f, new GoTweenConfig ().positionPath (path).setEaseType (GoEaseType.QuadInOut).localEulerAngles (new Vector3 (0, 0, 180)));

				// The 0.76 s wait lands just after the 0.75 s flight, so the item vanishes on
				// arrival and the cauldron shakes.
				Go.Wait (this, 0.76f, _obj => { 
					spr.SortingOrder = 0;
					spr.GetComponent<Renderer>().sortingLayerID = 0;
					PoolManager.Pools ["DungeonMisc_pool"].Despawn (objItem);
					Go.to (CauldronTransform, 0.5f, new GoTweenConfig().shake(new Vector3(10,10,0),GoShakeType.ScaleY,1,false));
				});
			});
		}

		bool isHoradricWorking = false;
		// A second copy is produced only if the mansion item is owned and Random.value reaches
		// 0.5, which is about half the time.
		if ((MansionItem.MansionItemsDict ["MansionHoadricCube"].MansionItemStatus == MANSIONITEMSTATUS.alreadyHave)&&(UnityEngine.Random.value >= 0.5f)) {
			isHoradricWorking = true;
		}



		// At 1.25 s the result flies from the cauldron to 100 units above the NPC, and it lands at
		// about 2.01 s.
		Go.Wait (this, 1.25f, obj => {

			var objItem = PoolManager.Pools ["DungeonMisc_pool"].Spawn ("item_dummy");
			var spr = objItem.GetComponent<tk2dSprite> ();
			spr.SetSprite (selectedSlot.data.picID);
			spr.SortingOrder = 5;
			spr.GetComponent<Renderer>().sortingLayerID = 4;
			objItem.transform.position = CauldronTransform.position;
			var pos = CauldronTransform.position;
			var nodes = new List<Vector3> ();
			nodes.Add (pos + new Vector3 (0, 100, 0));
			nodes.Add (pos + new Vector3 (-150, 350, 0));
			nodes.Add (npcTransformPosition.position + new Vector3 (0, 100, 0));
			var path = new GoSpline (nodes, false);

			Go.to (objItem, 0.75f, new GoTweenConfig ().positionPath (path).setEaseType (GoEaseType.QuadIn));
			Go.Wait (this, 0.76f, objWait => {
				ShowDialog ("CraftMenu/Success", "spell");
				spr.SortingOrder = 0;
				spr.GetComponent<Renderer>().sortingLayerID = 0;
				PoolManager.Pools ["DungeonMisc_pool"].Despawn (objItem);
				GameController.Instance.CraftItemEvent ();
				Go.Wait (this, 0.1f, objcrra => {
					// Placement is looked up only now, after the entries were paid, because
					// checkPrice also lets a craft through when paying frees space.
					var place = ControllerItemsMenu.Instance.checkPossiblePlaceForItem (selectedSlot.data);
					place.AddItem (selectedSlot.data, selectedSlot.amount);
				});


				// Without the bonus, the lock is released at about 1.25 + 0.76 + 2 = 4.01 s after
				// the craft starts.
				if (isHoradricWorking != true) {
					DG.Tweening.DOVirtual.DelayedCall (2.0f, () => {
						isCrafting = false;
					});
				}
			});
		});

		// The bonus copy starts at 2.5 s and lands at 3.26 s. It is added only if a place exists,
		// it does not call CraftItemEvent, and it releases the lock at about 5.26 s.
		if (isHoradricWorking == true) {
			Go.Wait (this, 2.5f, obj => {
				var objItem = PoolManager.Pools ["DungeonMisc_pool"].Spawn ("item_dummy");
				var spr = objItem.GetComponent<tk2dSprite> ();
				spr.SetSprite (selectedSlot.data.picID);
				spr.SortingOrder = 5;
				spr.GetComponent<Renderer>().sortingLayerID = 4;
				objItem.transform.position = CauldronTransform.position;
				var pos = CauldronTransform.position;
				var nodes = new List<Vector3> ();
				nodes.Add (pos + new Vector3 (0, 100, 0));
				nodes.Add (pos + new Vector3 (-150, 350, 0));
				nodes.Add (npcTransformPosition.position + new Vector3 (0, 100, 0));
				var path = new GoSpline (nodes, false);

				Go.to (objItem, 0.75f, new GoTweenConfig ().positionPath (path).setEaseType (GoEaseType.QuadIn));
				Go.Wait (this, 0.76f, objWait => {
					ShowDialog ("CraftMenu/Success", "spell");
					spr.SortingOrder = 0;
					spr.GetComponent<Renderer>().sortingLayerID = 0;
					PoolManager.Pools ["DungeonMisc_pool"].Despawn (objItem);
					var place = ControllerItemsMenu.Instance.checkPossiblePlaceForItem (selectedSlot.data);
					if (place != null) {
						place.AddItem (selectedSlot.data, selectedSlot.amount);
					}

					DG.Tweening.DOVirtual.DelayedCall (2.0f, () => {
						isCrafting = false;
					});
				});
			});
		}

	}

	/// <summary>
	/// The first unaffordable entry fails with "NoRes". With no free place for the result, the
	/// craft still passes if any entry reports that paying drops space; otherwise it fails with
	/// "NoSpace". An empty price list passes the price check.
	/// </summary>
	private bool checkPrice ()
	{
		for (int i = 0; i<CraftPriceItemList.Count; i++) {
			if (!CraftPriceItemList [i].CheckPrice ()) {
				ShowDialog ("CraftMenu/NoRes", "spell");
				return false;
			}
		}
		var place = ControllerItemsMenu.Instance.checkPossiblePlaceForItem (selectedSlot.data);
		if (place==null) {
			for (int i =0; i<CraftPriceItemList.Count; i++) {
				if (CraftPriceItemList [i].CheckIfWillDropSpace ()) {
					return true;
				}
			}
			ShowDialog ("CraftMenu/NoSpace", "spell");
			return false;
		}		
		return true;
	}

	public void RenderSlot (ItemReceip slot)
	{
		if (slot == null) {
			return;
		}
		selectedSlot = slot;
		tr_selecter.gameObject.SetActive (true);
		tr_selecter.position = slot.transform.position;
		// The selector starts at 1.25 scale and shrinks to 1 over 0.2 s. Completing the old tween
		// first stops a quick reclick from leaving it at a mid-tween scale.
		tr_selecter.localScale = new Vector3 (1.25f, 1.25f, 1.25f);
		if (SelecterTween != null) {
			SelecterTween.complete();
		}

		SelecterTween = Go.to (tr_selecter, 0.2f, new GoTweenConfig ().scale (1.0f).setEaseType (GoEaseType.BackOut));

		if (slot.data.isRecipeFound == false) {
			tMesh_leib.gameObject.SetActive (false);
			tMesh_description.gameObject.SetActive (false);
			tmesh_tutor.gameObject.SetActive (true);
			tr_buttonCraft.gameObject.SetActive (false);
			for (int i = 0; i<CraftPriceItemList.Count; i++) {
				CraftPriceItemList [i].gameObject.SetActive (false);
			}
		} else {

			tMesh_leib.gameObject.SetActive (true);
			tMesh_description.gameObject.SetActive (true);
			tmesh_tutor.gameObject.SetActive (false);
			tr_buttonCraft.gameObject.SetActive (true);
			var description = slot.data.ReturnDescription (HEXCOLORBASE.dark);
			string str = string.Empty;
			// When merge is false, a localized "BigItem" tag is appended to the name.
			if (!slot.data.merge) {
				str = " [ " + ScriptLocalization.Get ("items/BigItem") + " ]";
			}
			tMesh_leib.text = description [0] + str;
			// maxChars is set to the text length so the whole text is drawn.
			tMesh_leib.maxChars = tMesh_leib.text.Length;
			tMesh_description.text = description [1];
			tMesh_description.maxChars = tMesh_description.text.Length;


			if (ButtonTween != null) {
				ButtonTween.complete();
			}

			// The button grows by a relative 0.1 scale and ping-pongs back over two iterations.
			ButtonTween = Go.to(tr_buttonCraft, 0.1f, new GoTweenConfig().scale(0.1f,true).setEaseType(GoEaseType.QuadOut).setIterations(2,GoLoopType.PingPong));

			for (int i = 0; i<CraftPriceItemList.Count; i++) {
				CraftPriceItemList [i].gameObject.SetActive (true);
				// Prices are matched to entries by index, so RecipePriceList needs at least as
				// many items as CraftPriceItemList.
				CraftPriceItemList [i].INI (slot.data.RecipePriceList [i]);
			}
		}
	}

	private void ShowDialog (string id, string trigger)
	{
		playerHeroAnim.SetTrigger (trigger);

		var strList = new List<string> (){ ScriptLocalization.Get (id) };
		// "@HERONAME" is replaced with the localized name for the current hero's class.
		var str = strList [0].Replace ("@HERONAME", ScriptLocalization.Get ("Hero/Name_" + DataController.CurrentData.current_hero.heroclass));

		var dialog = Instantiate (Resources.Load ("DialogBlob"), new Vector3 (0, 0, 0), Quaternion.identity)as GameObject;
		var volumeArr = new Vector2[] { new Vector2 (350, 140) };
		// The blob is 350x140 with its pointer facing down. It sits at the NPC point plus (-15,
		// 185, 0), closes after 1.5 s and is parented to the menu object.
		dialog.GetComponent<BlobController> ().INI (new string[]{ str }, volumeArr, npcTransformPosition.position - new Vector3 (15, -185, 0), BLOBPOINTER.down, 51, "gui");
		dialog.GetComponent<BlobController> ().EndByTime (1.5f);
		dialog.transform.parent = obj_menu.transform;
	}

	public void Update ()
	{
		if (Input.GetMouseButtonDown (0)) {
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;
			// Only the "shopItem" layer is hit, and the click is ignored while a craft runs.
			if (Physics.Raycast (ray, out hit, Mathf.Infinity, LayerMask.GetMask ("shopItem"))&& !isCrafting) {
				if (hit.collider.GetComponent<ItemReceip> ()) {
					var script = hit.collider.GetComponent<ItemReceip> ();
					script.clickSlotAction();
				}
			}
		}
	}
}
