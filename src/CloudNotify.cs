/*
 * Shows a text notice on a dark backing with a quick scale pop, and fades it out on request.
 * Instance is set while the object is enabled, so other code can reach it. KillNotify fades both
 * colours to zero alpha, then hides both objects after 0.31 s.
 */
using UnityEngine;

public class CloudNotify : MonoBehaviour {
	public static CloudNotify Instance;
	GoTween Tmesh_leib;

	[SerializeField]
	private tk2dBaseSprite spr_back;
	[SerializeField]
	private tk2dTextMesh tmesh_text;

	void OnEnable(){
		Instance = this;
	}

	void OnDisable(){
		Instance = null;
	}

	public void SendNotify(string id){
		// A pending hide from an earlier KillNotify and its running fades are stopped.
		Go.killAllTweensWithTarget (this);
		Go.killAllTweensWithTarget (spr_back);
		Go.killAllTweensWithTarget (tmesh_text);
		spr_back.color = new Color (0, 0, 0, 0.9f);
		spr_back.gameObject.SetActive (true);

		// Completing the previous pop snaps its scale to the end value before the next relative
		// pop starts, so repeated calls don't drift the size.
		if (Tmesh_leib != null) {
			Tmesh_leib.complete ();
		}

		tmesh_text.gameObject.SetActive(true);
		tmesh_text.color = new Color (0.94117647f, 1, 0, 1);
		tmesh_text.color2 = new Color (1, 0.55686275f, 0, 1);
		tmesh_text.text = id;
		// Setting maxChars to the text length keeps long messages from being cut off.
		tmesh_text.maxChars = id.Length;

		Tmesh_leib = Go.to (tmesh_text.transform, 0.1f, new GoTweenConfig ()
			.scale(0.1f,true)
			.setEaseType(GoEaseType.BackInOut)
			.setIterations(2,GoLoopType.PingPong));
	}

	public void KillNotify(){
		Go.to (spr_back, 0.3f, new GoTweenConfig ().colorProp ("color", new Color (0, 0, 0, 0), false)
			.setEaseType (GoEaseType.BackInOut));
		// Both text colours are set to alpha 1, so the relative -1 fades them to zero.
		Go.to (tmesh_text, 0.3f, new GoTweenConfig ().colorProp ("color", new Color (0, 0, 0, -1), true)
			.setEaseType (GoEaseType.BackInOut));
		Go.to (tmesh_text, 0.3f, new GoTweenConfig ().colorProp ("color2", new Color (0, 0, 0, -1), true)
			.setEaseType (GoEaseType.BackInOut));
		Go.Wait(this,0.31f,(obj)=>{
			spr_back.gameObject.SetActive(false);
			tmesh_text.gameObject.SetActive(false);
		});

	}
}
