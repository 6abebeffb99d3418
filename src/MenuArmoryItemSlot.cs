/*
 * Represents one armory slot holding an ItemData and draws it from the item's status, its price
 * against the player's coins and its equipped flag. Selection lives in a static field shared by
 * every slot, so picking one slot deselects the previous one on any page; each new pick is
 * broadcast as event_itemSelect to the armory menus before MenuArmory is told.
 */
using UnityEngine;
using I2.Loc;


public class MenuArmoryItemSlot : MonoBehaviour
{

	[SerializeField]
	private tk2dBaseSprite spr_item;
	[SerializeField]
	private tk2dBaseSprite spr_bg;
	[SerializeField]
	private GameObject objUnknown;
	[SerializeField]
	private GameObject obj_selecter;
	[SerializeField]
	private GameObject objEquipped;

    public ItemData item;
	/// <summary>
	/// Only one slot across all menus holds the selection at a time.
	/// </summary>
	public static MenuArmoryItemSlot itemSlotSelected;

	public void INI (ItemData _item)
	{
		item = _item;
		spr_item.SetSprite (_item.picID);
		RenderItem ();
	}

	//Публичный метод для перерендеринга слота
	public void RenderItem ()
	{
		spr_item.gameObject.SetActive (true);
		// Owned items are drawn at full opacity on the plain background.
		if (item.itemstatus == ITEMSTATUS.AlreadyHave) {
			spr_item.color = new Color (spr_item.color.r, spr_item.color.g, spr_item.color.b, 1);
			objUnknown.SetActive (false);
			objEquipped.SetActive (false);
			spr_bg.SetSprite ("item_slot");
			spr_bg.color = new Color (1, 1, 1, 1);
		} else if (item.itemstatus == ITEMSTATUS.CanFind) {
			objUnknown.SetActive (true);
			objEquipped.SetActive (false);
			spr_item.gameObject.SetActive (false);
			spr_bg.SetSprite ("item_slot");
		} else {
			spr_item.color = new Color (spr_item.color.r, spr_item.color.g, spr_item.color.b, 0.35f);
			spr_bg.SetSprite ("item_slot4");
			objUnknown.SetActive (false);
			objEquipped.SetActive (false);
			if (item.armoryPrice > DataController.CurrentData.gameStatistics.data.coins) {
				spr_bg.color = new Color (0.3f, 0.3f, 0.3f, 1f);
			} else {
				spr_bg.color = new Color (1, 1, 1, 1);
			}

		}

		// Applied after the status branch, so the equipped marker shows for any status when
		// isSelected is set.
		if (item.isSelected) {
			objEquipped.SetActive (true);
		}
	}

	public void EquipItemRender ()
	{
		objEquipped.SetActive (true);
		// Pops the marker in from zero scale to full over 0.2 s with an overshooting ease.
		objEquipped.transform.localScale = new Vector3 (0f, 0f, 0f);
		Go.to (objEquipped.transform, 0.2f, new GoTweenConfig ().scale (1f).setEaseType (GoEaseType.BackOut));
	}

	//Публичный метод для выбора итема
	public void SelectItem ()
	{
		// Clicking the already selected slot again does nothing.
		if (itemSlotSelected == null) {
			itemSlotSelected = this;
			itemSlotSelected.RenderSelect ();
			MenuArmory.Instance.SelectItem (this);
		} else if (itemSlotSelected != this) {
			itemSlotSelected.RenderUnselect ();
			itemSlotSelected = this;
			itemSlotSelected.RenderSelect ();
			MenuArmory.Instance.SelectItem (this);
		}
	}

	public void RenderSelect ()
	{
        obj_selecter.gameObject.SetActive (true);
		// Brief pulse: scale to 1.1 and back over two 0.1 s ping-pong iterations.
		Go.to (obj_selecter.transform, 0.1f, new GoTweenConfig ().setIterations (2, GoLoopType.PingPong).scale (1.1f));
		Messenger.Broadcast<MenuArmoryItemSlot> ("event_itemSelect", this);
	}

	public void RenderUnselect ()
	{
        obj_selecter.gameObject.SetActive (false);
	}

	public void UnEquip ()
	{
		objEquipped.SetActive (false);
	}

	public void Equip ()
	{
		objEquipped.SetActive (true);
	}
}
