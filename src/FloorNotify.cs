/*
 * Shows a localized banner that scales open, then closes after a set time or on a mouse click.
 * Closing runs the caller's callback, fades the text and background, and destroys the object.
 */
using UnityEngine;

public class FloorNotify : MonoBehaviour {

	[SerializeField]
	private Transform transformLeib;

	[SerializeField]
	private tk2dTextMesh tmesh_leib;

	[SerializeField]
	private tk2dBaseSprite spr_base;

	private System.Action NotifyEndEvent;

	private bool isClosing;

	void Awake(){
		
		// Zero vertical scale hides the banner until Show tweens it back to one.
		transformLeib.localScale = new Vector3 (1f, 0f, 1f);
	}

	public void Show(string id, float time = 1.5f, System.Action NotifyEndEvent = null){

		this.NotifyEndEvent = NotifyEndEvent;

		Go.to (transformLeib, 0.3f, new GoTweenConfig ().scale (new Vector3 (1f, 1f, 1f)).setEaseType (GoEaseType.BackOut));

		tmesh_leib.text = I2.Loc.ScriptLocalization.Get (id);
		tmesh_leib.maxChars = tmesh_leib.text.Length;

		Go.Wait (this, time, obj => {
			Kill ();
		});
	}

	void Update(){

		// isClosing keeps a click during the fade from running Kill again.
		if (!isClosing && Input.GetMouseButtonDown (0)) {
			Go.killAllTweensWithTarget(this);
			Kill();
		}
	}

	void Kill(){

		isClosing = true;

		if(NotifyEndEvent != null) NotifyEndEvent ();

		Go.to (tmesh_leib, 0.2f, new GoTweenConfig().colorProp ("color", new Color (0, 0, 0, -1), true).setEaseType (GoEaseType.SineOut));
		Go.to (spr_base, 0.2f, new GoTweenConfig().colorProp ("color", new Color (0, 0, 0, -1), true).setEaseType (GoEaseType.SineOut));

		// Waits just past the 0.2 second fades before destroying the object.
		Go.Wait (this, 0.21f, obj => {
			Destroy(this.gameObject);
		});
	}
}
