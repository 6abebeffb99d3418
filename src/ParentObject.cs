/*
 * Base for objects placed on a Block that react to clicks. Update raycasts on each left mouse
 * press against this object's layer and, when its own collider is hit and the game is not paused,
 * fires ClickEvent, which OnEnable wires to the overridable ClickAction. InitialAction must run
 * after parent is set; it registers the object with that block and parents it there.
 */
using UnityEngine;

public class ParentObject : MonoBehaviour {

	#region data
	public Block parent;
	public string BlockName;
	public OBJECTTYPE objType;
	public bool manualControl;
	/// <summary>
	/// Blocks repeat clicks until RestoreClick runs 0.15s later.
	/// </summary>
	bool isClicked;
	#endregion

	#region Unity API
	[SerializeField]
	protected BoxCollider boxCollider;

	[SerializeField]
	public int _layer;
	[SerializeField]
	public int _layerOrder;
	#endregion

	public delegate void ObjectCallBack();
	/// <summary>
	/// Starting with an empty delegate keeps Invoke from ever facing a null event.
	/// </summary>
	public ObjectCallBack ClickEvent = delegate (){};
	public ObjectCallBack ObjDieEvent = delegate (){};

	protected virtual void Awake(){
	}

	protected virtual void OnEnable(){
		ClickEvent += ClickAction;
		//when block placed on top of created object we need to change layer if it's needed
		LayerOrderManager layerOrder = gameObject.GetComponent<LayerOrderManager>();
		if (layerOrder != null && parent != null) {
			layerOrder.ChangeLayer (0, parent.currentLayerOrder + 1);
		}
	}

	protected virtual void OnDisable(){
		// Pairs with the subscription in OnEnable so repeated enable cycles do not stack handlers.
		ClickEvent -= ClickAction;
	}
	void OnDestroy(){
	}

	public virtual void InitialAction(string id = ""){
		parent.childObject = this;
		parent.blockObjectsList.Add (this.gameObject);
		transform.parent = parent.transform;
	}

	public virtual void OpenAction(){

	}
	
	public virtual void ClickAction(){

	}

	public void Update () {
		if (Input.GetMouseButtonDown (0) && !manualControl) {
			// Only hits on layer _layer count, so it must be 0 to 31.
			int layerMask = 1 << _layer;
			Ray __ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit __hit;
			if (Physics.Raycast (__ray, out __hit, Mathf.Infinity, layerMask) &&
			    !GameController.Instance.isGamePaused &&
			    !GameController.Instance.isGamePausedOnEvent &&
			    __hit.collider.gameObject == gameObject &&
			    !isClicked) {
				ClickEvent.Invoke ();
				isClicked = true;
				Invoke ("RestoreClick", 0.15f);
			}
		}
	}

	void RestoreClick(){
		isClicked = false;
	}

	public virtual void ChangerLayer(int layerNum, int layerOrder){
		
	}

}
