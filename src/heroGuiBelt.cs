/*
 * Keeps a stack of items waiting on a belt slot. AddItem pushes an item and its amount onto
 * parallel lists, shows the newest one, and slides the belt in when the first item arrives. A
 * click on a belt-tagged collider on the mask layers tries to move the newest item into the
 * inventory. When the stack empties, or a floor ends, the belt slides away and its collider is
 * turned off. Instance points at this component only while it is enabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeroGuiBelt : MonoBehaviour
{
	public static HeroGuiBelt Instance;

	[SerializeField] private Transform
		tr_leatherBelt;

	[SerializeField] private tk2dBaseSprite
		spr_item;

	[SerializeField] private tk2dTextMesh
		tmesh_num;

	[SerializeField] private GameObject
		obj_mask;

	[SerializeField] private LayerMask
		mask;

	private bool
		clicked = false;

	private GoTween
		itemTween;

	private GoTween
		TweenBelt;

	/// <summary>
	/// Parallel to Amounts: Amounts[i] is the count for Items[i], and both are added and removed
	/// together.
	/// </summary>
	private List<ItemData> 
		Items = new List<ItemData>();

	private List<int>
		Amounts = new List<int> ();

	void Start ()
	{
		// Clears the belt when a floor ends.
		GameController.Instance.EndFloorEvents += KillItem;
	}

	void OnEnable ()
	{
		Instance = this;
	}

	void OnDisable ()
	{
		Instance = null;
	}

	void KillItem ()
	{
		// With nothing on the belt, the belt is left where it is.
		if ((Items == null) || (Items.Count == 0)) {
			return;
		}

		Items.Clear ();
		Amounts.Clear ();

		spr_item.gameObject.SetActive (false);
		tmesh_num.gameObject.SetActive (false);

		if (TweenBelt != null) {
			TweenBelt.complete ();
		}
		
		// Moves the belt 150 units down relative to where it is, and turns off its collider once
		// the move completes.
		TweenBelt = Go.to (tr_leatherBelt, 0.3f, new GoTweenConfig ().localPosition (new Vector3 (0f, -150f, 0f), true).setEaseType (GoEaseType.BackIn).onComplete ((_obj) => {
			tr_leatherBelt.GetComponent<BoxCollider> ().enabled = false;
		}), true);
	}

	public void AddItem (string id, int amount)
	{
		// The belt tip is shown once, and a saved game state flag records that.
		bool tip_belt = DataController.CurrentData.GetGameState ("tip_belt", false);
		if (tip_belt == false) {
			GlobalController.Instance.AddMenu ("tip_belt", null, false, "Menus");
			DataController.CurrentData.SetGameState ("tip_belt", true);
		}

		GetComponent<BoxCollider> ().enabled = true;
		
		ItemData item = GlobalController.Instance.ReturnNewItem (id);
		Items.Add (item);

		spr_item.gameObject.SetActive (true);
		spr_item.SetSprite (item.picID);

		if (amount == 1) {
			tmesh_num.gameObject.SetActive (false);
		} else {
			tmesh_num.text = amount.ToString ();
			tmesh_num.gameObject.SetActive (true);
		}

		Amounts.Add (amount);

		// Only the first item slides the belt in, to an absolute position; later items just
		// replace the shown sprite.
		if (Items.Count == 1) {
			if (TweenBelt != null) {
				TweenBelt.complete ();
			}

			tr_leatherBelt.gameObject.SetActive (true);
			TweenBelt = Go.to (tr_leatherBelt, 0.3f, new GoTweenConfig ().localPosition (new Vector3 (6f, 100f, 5f), false).setEaseType (GoEaseType.BackOut), true);
		}
	}

	void Update ()
	{
		if (Input.GetMouseButtonDown (0)) {
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;
			// The raycast only considers the layers in `mask`.
			if (Physics.Raycast (ray, out hit, Mathf.Infinity, mask)) {
				if ((hit.collider.CompareTag ("belt")) && (Items.Count > 0)) {
					if (clicked == true) {
						return;
					}
					clicked = true;
					Go.Wait (this, 0.2f, (obj) => {
						clicked = false;
					});

					if (itemTween != null) {
						itemTween.complete ();
					}
					
					itemTween = Go.to (spr_item.transform, 0.1f, new GoTweenConfig ().scale (0.8f, false).setEaseType (GoEaseType.SineOut).setIterations (2, GoLoopType.PingPong), true);

					SelectItem ();
				}
			}
		}
	}

	void SelectItem ()
	{
		// Takes the most recently added item first.
		ItemData itData = Items [Items.Count - 1];

		ButtonGameItem it = ControllerItemsMenu.Instance.checkPossiblePlaceForItem (itData);
		if (it != null) {
			it.AddItem (itData, Amounts [Items.Count - 1]);
			// Removes the amount by index while Items still has its old count, so the index
			// matches the item being removed.
			Amounts.RemoveAt (Items.Count - 1);
			Items.Remove (itData);

			RenderNextItem ();	
		} else {
			// When there is no inventory space, the item stays on the belt and the hero speaks a
			// no-space quote after 0.2 s.
			Go.Wait (this, 0.2f, (objF5) => {
				HeroDummy.Instance.PlayTextQuote ("CraftMenu/NoSpace", "spell");
			});
		}
	}

	void RenderNextItem ()
	{
		if (Items.Count != 0) {
			ItemData item = Items [Items.Count - 1];
			int amount = Amounts [Items.Count - 1];

			spr_item.SetSprite (item.picID);

			if (amount == 1) {
				tmesh_num.gameObject.SetActive (false);
			} else {
				tmesh_num.text = amount.ToString ();
				tmesh_num.gameObject.SetActive (true);
			}
		} else {
			if (TweenBelt != null) {
				TweenBelt.complete ();
			}
			
			spr_item.gameObject.SetActive (false);
			tmesh_num.gameObject.SetActive (false);

			// Emptied this way, the belt drops 250 units relative to where it is, while KillItem
			// drops it 150.
			TweenBelt = Go.to (tr_leatherBelt, 0.3f, new GoTweenConfig ().localPosition (new Vector3 (0f, -250f, 0f), true).setEaseType (GoEaseType.BackIn).onComplete ((_obj) => {
				tr_leatherBelt.GetComponent<BoxCollider> ().enabled = false;
			}), true);
		}
	}
}
