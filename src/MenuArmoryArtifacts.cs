/*
 * Runs the artifact page of the armory: while enabled it handles messenger broadcasts for page
 * arrows, item selection, buying and equipping, fills the title and description meshes, and swaps
 * which item the hero holds as its artifact. Pages are inner lists of items, shown one at a time
 * by index, with one marker sprite per page in objs_indexes. INI builds the pages on its first
 * call, and here FillSlots creates a single empty page and marker, so indexMax stays 0 and the
 * arrows stay hidden. Buying and equipping act on MenuArmory.slot, not on the slot passed with the
 * selection event.
 */
using UnityEngine;
using System.Collections.Generic;
using I2.Loc;

public class MenuArmoryArtifacts : MonoBehaviour
{
	/// <summary>
	/// Page being shown; the arrow handlers keep it within 0..indexMax.
	/// </summary>
	private int index;
	/// <summary>
	/// Highest valid page index; the arrow buttons are shown only when it is above zero.
	/// </summary>
	private int indexMax;

	/// <summary>
	/// Each inner list is one page of slots; after RenderSlots only items[index] is active.
	/// </summary>
	[SerializeField] private List<List<MenuArmoryItemSlot>> items = new List<List<MenuArmoryItemSlot>>();
	/// <summary>
	/// Every slot regardless of page, searched by item id when the equipped artifact changes.
	/// </summary>
	[SerializeField] private List<MenuArmoryItemSlot> allSlots = new List<MenuArmoryItemSlot>();
	[SerializeField] private Transform parent;
	/// <summary>
	/// One marker per page, in the same order as items.
	/// </summary>
	[SerializeField] private List<tk2dBaseSprite> objs_indexes = new List<tk2dBaseSprite>();

	[SerializeField] private Button_listener button_buy;
	[SerializeField] private Button_listener button_equip;
	[SerializeField] private GameObject obj_buttonRight;
	[SerializeField] private GameObject obj_buttonLeft;

	[SerializeField] private tk2dTextMesh tmesh_leib;
	[SerializeField] private tk2dTextMesh tmesh_description;

	/// <summary>
	/// The event names are also used by the weapons menu, so while both are enabled both react to
	/// the same broadcast. Opening resets the text to the general armory description and hides buy
	/// and equip until an item is picked.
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
	/// Right arrow steps back a page and wraps: with indexMax 2, index 0 becomes -1 and then 2.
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
	/// Left arrow steps forward, wrapping past indexMax back to 0.
	/// </summary>
	private void event_armoryMenuLeft ()
	{
		index++;
		if (index > indexMax) {
			index = 0;
		}
		RenderSlots ();
	}

	/// <summary>
	/// Hides every slot on every page, shows only the current page, then lays out the markers in a
	/// row and tints the current one lighter.
	/// </summary>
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

		// First marker x: for two markers 24*2*-0.25+3.5 = -8.5, so they sit at -8.5 and 15.5, 24
		// units apart.
		float pos = 24 * objs_indexes.Count * -0.5f * 0.5f + 3.5f;
		for (int i = 0; i < objs_indexes.Count; i++) {
			objs_indexes [i].color = new Color (100 / 255f, 75 / 255f, 50 / 255f, 1);
			objs_indexes [i].transform.localPosition = new Vector3 (pos + i*24, -120, -1);
		}
		// Requires a marker for every page index, which FillSlots keeps by adding one marker with
		// each page.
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
		// Pages are built only on the first call; later calls just refresh the arrows and the
		// text.
		if (items.Count == 0) {
			FillSlots();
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
	}

	private void FillSlots ()
	{
		// Adds one page and one marker parented to this menu; no slots are put on the page, so
		// RenderSlots shows page 0 empty.
		items.Add (new List<MenuArmoryItemSlot> ());
		GameObject indexPointer = Instantiate (Resources.Load ("indexPointer"), new Vector3 (0, 0, 0), Quaternion.identity) as GameObject;
		indexPointer.transform.parent = this.transform;
		objs_indexes.Add (indexPointer.GetComponent<tk2dBaseSprite> ());

		if (indexMax > 0) {
			obj_buttonRight.SetActive (true);
			obj_buttonLeft.SetActive (true);
		} else {
			obj_buttonRight.SetActive (false);
			obj_buttonLeft.SetActive (false);
		}
		RenderSlots ();
	}

	//зачставка при выборе итема в оружейке
	private void event_itemSelect (MenuArmoryItemSlot slot)
	{
		ItemData item = slot.item;

		// Unknown items show the localized placeholder split at '#' into title and body, centred;
		// the string needs a '#' for str[1] to exist.
		if (item.itemstatus == ITEMSTATUS.CanFind) {
			string[] str = ScriptLocalization.Get ("items/Unknown").Split ('#');
			tmesh_description.transform.localPosition = new Vector3 (0, 5, -2);
			tmesh_description.anchor = TextAnchor.MiddleCenter;
			tmesh_leib.text = str [0];
			tmesh_description.text = str [1];
			// maxChars is set to each string's length so the mesh has room for the whole text.
			tmesh_leib.maxChars = str [0].Length;
			tmesh_description.maxChars = str [1].Length;
			tmesh_description.Commit ();
			button_buy.gameObject.SetActive (false);
			button_equip.gameObject.SetActive (false);
		} else if (item.itemstatus == ITEMSTATUS.CanBuy) {
			string[] str = item.ReturnDescription (HEXCOLORBASE.dark);
			tmesh_description.transform.localPosition = new Vector3 (-235, 5, -2);
			tmesh_description.anchor = TextAnchor.MiddleLeft;
			tmesh_leib.text = str [0];
			tmesh_description.text = str [1];
			tmesh_leib.maxChars = str [0].Length;
			tmesh_description.maxChars = str [1].Length;
			tmesh_description.Commit ();
			button_buy.gameObject.SetActive (true);
			button_equip.gameObject.SetActive (false);
			button_buy.btn_renderer.SetLeib (item.armoryPrice.ToString ());
		} else {
			string[] str = item.ReturnDescription (HEXCOLORBASE.dark);
			tmesh_description.transform.localPosition = new Vector3 (-235, 5, -2);
			tmesh_description.anchor = TextAnchor.MiddleLeft;
			tmesh_leib.text = str [0];
			tmesh_description.text = str [1];
			tmesh_leib.maxChars = str [0].Length;
			tmesh_description.maxChars = str [1].Length;
			tmesh_description.Commit ();
			button_buy.gameObject.SetActive (false);
			button_equip.gameObject.SetActive (true);
			if (item.isSelected) {
				button_equip.gameObject.SetActive (false);
			} 
		}
	}

	//экипировка вещи
	private void event_EquipItem ()
	{
		// The hero's first artifact-type item counts as the equipped artifact.
		ItemData prevItem = DataController.CurrentData.current_hero.GetHeroItemsList ().Find (i => i.dungeonItemType == DUNGEONITEMTYPE.artifact);

		// The old artifact is unmarked, saved, redrawn and removed from the hero before the new
		// one is added, so the Find above no longer returns it.
		if (prevItem != null) {
			MenuArmoryItemSlot slotc = allSlots.Find (sl => sl.item.id == prevItem.id);
			slotc.item.isSelected = false;
			slotc.item.Save ();
			slotc.RenderItem ();
			DataController.CurrentData.current_hero.RemoveItemFromList (prevItem);
			Debug.Log (slotc.item.id);
		}
		ItemData curItem = MenuArmory.slot.item;

		curItem.isSelected = true;
		curItem.Save ();
		MenuArmory.slot.RenderItem ();

		DataController.CurrentData.current_hero.AddItem (curItem.id);

		// Rerunning the selection view hides the equip button now that the item is marked
		// selected.
		event_itemSelect (MenuArmory.slot);
	}

	//покупка итема
	private void event_buy ()
	{
		// Coins equal to the price are enough: with 100 coins and price 100 the purchase goes
		// through.
		if (DataController.CurrentData.gameStatistics.data.coins < MenuArmory.slot.item.armoryPrice) {
			MenuArmory.Instance.NotEnoughCoins ();
			return;
		}
		ControllerGlobalMap.Instance.AddCoins (-MenuArmory.slot.item.armoryPrice);
		MenuArmory.slot.item.itemstatus = ITEMSTATUS.AlreadyHave;
		MenuArmory.slot.item.Save ();
		// A bought item is equipped at once.
		event_EquipItem ();
	}
}
