/*
 * Runs a button that latches on: the first click shows the "on" sprite and fires ClickEventButton,
 * and every later click is ignored.
 */
using UnityEngine;

public class Hex_button : ParentObject {
	[SerializeField] tk2dSprite spr_self;
	bool isPressed;
	
	public ParentObject.ObjectCallBack ClickEventButton = delegate {
	};

	protected override void OnEnable (){
		// Also puts the button one layer order above its parent when it has both a
		// LayerOrderManager and a parent.
		ClickEvent += ClickAction;

		LayerOrderManager manager = gameObject.GetComponent<LayerOrderManager>();
		if (manager != null && parent != null) {
		manager.ChangeLayer(0,parent.currentLayerOrder+1);
		}

	}
	
	protected override void OnDisable (){
		
	}
	
	public override void OpenAction (){
		base.OpenAction();
		
		spr_self.SetSprite ("buttonNormal_off");
		
	}
	
	public override void ClickAction (){
		base.ClickAction();

		// isPressed is never reset here, so the button fires only once per instance.
		if (isPressed) {
			return;
		}
		
		isPressed = true;
		spr_self.SetSprite ("buttonNormal_on");
		
		ClickEventButton ();
	}
}
