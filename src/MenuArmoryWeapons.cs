/*
 * Builds the weapon pages of the armory from the global weapon id list and keeps the hero's
 * equipped weapon in step with the slots. INI builds the pages once, then clears every slot's
 * equipped mark and re-marks the slot of the hero's weapon item. Page arrows, selection, buying
 * and equipping arrive as messenger broadcasts whose names are shared with the artifact menu.
 * Buying spends coins, marks the item owned, saves it and equips it, which moves the hero's weapon
 * from the old item to the item in MenuArmory.slot.
 */
using UnityEngine;
using System.Collections.Generic;
using I2.Loc;
using System;


public class MenuArmoryWeapons : MonoBehaviour
{
    private int index;
	/// <summary>
	/// Last page index; FillSlots raises it each time a page fills, and new slots always go to
	/// items[indexMax].
	/// </summary>
	private int indexMax;

	/// <summary>
	/// One inner list per page of up to eight slots.
	/// </summary>
	[SerializeField] private List<List<MenuArmoryItemSlot>> items = new List<List<MenuArmoryItemSlot>>();
	/// <summary>
	/// Every slot in creation order, searched by item id when the equipped weapon changes.
	/// </summary>
	[SerializeField] private List<MenuArmoryItemSlot> allSlots = new List<MenuArmoryItemSlot>();
	[SerializeField] private Transform parent;
	[SerializeField] private List<tk2dBaseSprite> objs_indexes = new List<tk2dBaseSprite>();

	[SerializeField] private Button_listener button_buy;
	[SerializeField] private Button_listener button_equip;
	[SerializeField] private GameObject obj_buttonRight;
	[SerializeField] private GameObject obj_buttonLeft;

	[SerializeField] private tk2dTextMesh tmesh_leib;
	[SerializeField] private tk2dTextMesh tmesh_description;

	/// <summary>
	/// Handlers are subscribed only while enabled; each AddListener has a matching removal in
	/// OnDisable.
	/// </summary>
	private void OnEnable ()
	{
		Messenger.AddListener ("event_armoryMenuLeft", event_armoryMenuLeft);
		Messenger.AddListener ("event_armoryMenuRight", event_armoryMenuRight);
		Messenger.AddListener ("event_buy", event_buy);
		Messenger.AddListener ("event_EquipItem", event_EquipItem);
		Messenger.AddListener<MenuArmoryItemSlot> ("event_itemSelect", event_itemSelect);

		tmesh_leib.text = string.Empty;
		tmesh_description.text = ScriptLocalization.Get ("descr/descr_armory");

		button_buy.gameObject.SetActive (false);
		button_equip.gameObject.SetActive (false);
	}

	private void OnDisable ()
	{
		Messenger.RemoveListener ("event_armoryMenuLeft", event_armoryMenuLeft);
		Messenger.RemoveListener ("event_armoryMenuRight", event_armoryMenuRight);
		Messenger.RemoveListener ("event_buy", event_buy);
		Messenger.RemoveListener ("event_EquipItem", event_EquipItem);
		Messenger.RemoveListener<MenuArmoryItemSlot> ("event_itemSelect", event_itemSelect);
	}

	private void Start ()
	{
		tmesh_leib.text = string.Empty;
		tmesh_description.text = ScriptLocalization.Get ("descr/descr_armory");
	}

	/// <summary>
	/// Right arrow goes to the previous page, wrapping from 0 to indexMax.
	/// </summary>
	private void event_armoryMenuRight ()
	{
		index--;
		if (index < 0) {
			index = indexMax;
		}
		RenderSlots ();
	}

	/// <summary>
	/// Left arrow goes to the next page, wrapping from indexMax to 0.
	/// </summary>
	private void event_armoryMenuLeft ()
	{
		index++;
		if (index > indexMax) {
			index = 0;
		}
		RenderSlots ();
	}

	private void RenderSlots ()
	{
		for (int i = 0; i < items.Count; i++) {
			for (int j = 0; j < items[i].Count; j++) {
				items [i] [j].gameObject.SetActive (false);
			}
		}
		for (int i = 0; i < items[index].Count; i++) {
			items [index] [i].gameObject.SetActive (true);
		}

		// With three pages pos is 24*3*-0.25+3.5 = -14.5, giving markers at x -14.5, 9.5 and 33.5.
		float pos = 24 * objs_indexes.Count * -0.5f * 0.5f + 3.5f;
		for (int i = 0; i < objs_indexes.Count; i++) {
			objs_indexes [i].color = new Color (100 / 255f, 75 / 255f, 50 / 255f, 1);
			objs_indexes [i].transform.localPosition = new Vector3 (pos + i*24, -120, -1);
		}
		objs_indexes [index].color = new Color (175 / 255f, 145 / 255f, 100 / 255f, 1);
	}

	private void DestroyAllItems ()
	{
		for (int i = 0; i < items.Count; i++) {
			for (int j = 0; j < items[i].Count; j++) {
				if (items [i] [j].gameObject != null) {
					GameObject.Destroy (items [i] [j].gameObject);
				}
			}
		}
	}

	//публичный метод для инициализации меню
	public void INI ()
	{
		// Pages are built once per component; reopening only resyncs arrows, text and the equipped
		// marks.
		if (items.Count == 0) {
			FillSlots ();
		}

		if (indexMax > 0) {
			obj_buttonRight.SetActive (true);
			obj_buttonLeft.SetActive (true);
		} else {
			obj_buttonRight.SetActive (false);
			obj_buttonLeft.SetActive (false);
		}

		tmesh_leib.text = string.Empty;
		tmesh_description.text = ScriptLocalization.Get ("descr/descr_armory");

		// Every slot is cleared first, so the marks follow the hero's current weapon rather than
		// whatever the slots showed before.
		for (int i = 0; i < allSlots.Count; i++) {
			allSlots [i].item.isSelected = false;
			allSlots [i].UnEquip ();
		}

		// The hero's first weapon-type item is taken as equipped; if there is none, no slot is
		// marked.
		ItemData curItem = DataController.CurrentData.current_hero.GetHeroItemsList ().Find (i => i.dungeonItemType == DUNGEONITEMTYPE.weapon);

		if (curItem != null) {
			MenuArmoryItemSlot slotc = allSlots.Find (sl => sl.item.id == curItem.id);
			slotc.Equip ();
			slotc.item.isSelected = true;
		}

	}

	//наполнение списка из оружия, доступного в GLOBAL CONTROLLER
	private void FillSlots ()
	{
		// numInRow counts slots placed, inrow is the column and rows the row within the current
		// page; four per row, eight per page.
		int numInRow = 0;
		int maxInRow = 4;
		int rows = 0;
		int inrow = 0;
		// allSlots is cleared here, but items only grows, so this depends on INI calling it once.
		allSlots.Clear ();
		items.Add (new List<MenuArmoryItemSlot> ());
		GameObject indexPointer = Instantiate (Resources.Load ("indexPointer"), new Vector3 (0, 0, 0), Quaternion.identity) as GameObject;
		indexPointer.transform.parent = this.transform;
		objs_indexes.Add (indexPointer.GetComponent<tk2dBaseSprite> ());
		for (int i = 0; i < GlobalController.Instance.allWeaponsId.Length; i++) {
			string id = GlobalController.Instance.allWeaponsId [i];
			// When the hero maps this weapon id to another, the mapped id is used instead.
			if (DataController.CurrentData.current_hero.UniqueItemsIDs.ContainsKey (id)) {
				id = DataController.CurrentData.current_hero.UniqueItemsIDs [id];
			}

			ItemData item = GlobalController.Instance.ReturnNewItem (id);
			GameObject obj_itemSlot = Instantiate (Resources.Load ("slot_armory"), new Vector3 (0, 0, 0), Quaternion.identity) as GameObject;

			obj_itemSlot.transform.parent = parent;
			// Columns step 100 right from x -146.5 and rows step 100 down from y 45: the sixth
			// slot (inrow 1, rows 1) lands at (-46.5, -55).
			obj_itemSlot.transform.localPosition = new Vector3 (-146.5f + inrow * 100, 45 + (-1 * rows) * 100, -1);
			MenuArmoryItemSlot itemSlot = obj_itemSlot.GetComponent<MenuArmoryItemSlot> ();

			allSlots.Add (itemSlot);
			itemSlot.INI (item);
			// items[indexMax] exists because a new page is always appended before indexMax is
			// raised.
			items [indexMax].Add (itemSlot);

			numInRow++;
			inrow++;
			// After every fourth slot the column resets and the next row starts.
			if ((numInRow) % maxInRow == 0) {
				inrow = 0;
				rows++;
			}
			// After every eighth slot a new page and marker open and the row resets, so the ninth
			// slot starts page 1 at (-146.5, 45). With exactly 8 or 16 weapons the last page
			// opened stays empty but still counts in indexMax.
			if ((numInRow) % 8 == 0) {
				indexPointer = Instantiate (Resources.Load ("indexPointer"), new Vector3 (0, 0, 0), Quaternion.identity) as GameObject;
				indexPointer.transform.parent = this.transform;
				objs_indexes.Add (indexPointer.GetComponent<tk2dBaseSprite> ());          
				items.Add (new List<MenuArmoryItemSlot> ());
				indexMax++;
				rows = 0;
			}
		}
		if (indexMax > 0) {
			obj_buttonRight.SetActive (true);
			obj_buttonLeft.SetActive (true);
		} else {
			obj_buttonRight.SetActive (false);
			obj_buttonLeft.SetActive (false);
		}
		// Shows page index, which starts at 0.
		RenderSlots ();
	}

	private void event_itemSelect (MenuArmoryItemSlot slot)
	{
		ItemData item = slot.item;

		// Unknown weapons get the centred '#'-split placeholder with neither buy nor equip.
		if (item.itemstatus == ITEMSTATUS.CanFind) {
			string[] str = ScriptLocalization.Get ("items/Unknown").Split ('#');

			tmesh_description.transform.localPosition = new Vector3 (0, 5, -2);
			tmesh_description.anchor = TextAnchor.MiddleCenter;

			tmesh_leib.text = str [0];
			tmesh_description.text = str [1];
			tmesh_leib.maxChars = str [0].Length;
			tmesh_description.maxChars = str [1].Length;
			tmesh_description.Commit ();
			button_buy.gameObject.SetActive (false);
			button_equip.gameObject.SetActive (false);
		} else if (item.itemstatus == ITEMSTATUS.CanBuy) {
			string[] str = item.ReturnDescription (HEXCOLORBASE.dark);
			// Weapon descriptions are pinned at the top-left at (-235, 70), unlike the centred
			// placeholder.
			tmesh_description.transform.localPosition = new Vector3 (-235, 70, -2);
            tmesh_description.anchor = TextAnchor.UpperLeft;

			tmesh_leib.text = str [0];
			tmesh_description.text = str [1];
			tmesh_leib.maxChars = str [0].Length;
			tmesh_description.maxChars = str [1].Length;
			tmesh_description.Commit ();
			button_buy.gameObject.SetActive (true);
			button_equip.gameObject.SetActive (false);
			// The buy button's label shows the price.
			button_buy.btn_renderer.SetLeib (item.armoryPrice.ToString ());
		} else {
			string[] str = item.ReturnDescription (HEXCOLORBASE.dark);
			tmesh_description.transform.localPosition = new Vector3 (-235, 70, -2);
            tmesh_description.anchor = TextAnchor.UpperLeft;

			tmesh_leib.text = str [0];
			tmesh_description.text = str [1];
			tmesh_leib.maxChars = str [0].Length;
			tmesh_description.maxChars = str [1].Length;
			tmesh_description.Commit ();
			button_buy.gameObject.SetActive (false);
			button_equip.gameObject.SetActive (true);
			// Equip stays hidden for the weapon already marked equipped.
			if (item.isSelected) {
				button_equip.gameObject.SetActive (false);
			} 
		}
	}

	//экипировка вещи
	private void event_EquipItem ()
	{
		// The hero's current weapon item is unmarked, saved, redrawn and removed before the new
		// one is added, so later weapon-type lookups no longer find the old item.
		ItemData prevItem = DataController.CurrentData.current_hero.GetHeroItemsList ().Find (i => i.dungeonItemType == DUNGEONITEMTYPE.weapon);

		if (prevItem != null) {
			MenuArmoryItemSlot slotc = allSlots.Find (sl => sl.item.id == prevItem.id);
			slotc.item.isSelected = false;
			slotc.item.Save ();
			slotc.RenderItem ();
			DataController.CurrentData.current_hero.RemoveItemFromList (prevItem);
			Debug.Log (slotc.item.id);
		}
		// The item to equip is read from MenuArmory.slot.
		ItemData curItem = MenuArmory.slot.item;


		curItem.isSelected = true;
        curItem.Save();

        MenuArmory.slot.RenderItem();


		DataController.CurrentData.current_hero.AddItem (curItem.id);

        // Refreshing the panel hides equip now that isSelected is true.
        event_itemSelect(MenuArmory.slot);
	}

	//покупка итема
	private void event_buy ()
	{
		// Buying needs coins at least equal to armoryPrice; below that MenuArmory shows its
		// not-enough-coins response and nothing else changes.
		if (DataController.CurrentData.gameStatistics.data.coins < MenuArmory.slot.item.armoryPrice) {
			MenuArmory.Instance.NotEnoughCoins ();
			return;
		}
		// Coins are taken by adding the negative price: 250 coins and a price of 80 leave 170.
		ControllerGlobalMap.Instance.AddCoins (-MenuArmory.slot.item.armoryPrice);
		MenuArmory.slot.item.itemstatus = ITEMSTATUS.AlreadyHave;
		MenuArmory.slot.item.Save ();
		// Equipping right after the purchase also redraws the slot as owned and equipped.
		event_EquipItem ();
	}
}
