/*
 * Shows a short reward label: Set writes the text, restores full opacity, plays a brief scale pop
 * and calls Finish after 0.8 seconds, which fades the arrow, background and text out over 0.2
 * seconds.
 */
using UnityEngine;
// ReSharper disable InconsistentNaming

public class RewardNotifyBlob : MonoBehaviour
{

	[SerializeField] tk2dBaseSprite spr_bg, spr_arrow;
	[SerializeField] tk2dTextMesh tmesh_val;

	private GoTween g0, g1, g2, g3;

	public void Set(string id)
	{
		tmesh_val.text = id;
		// Sizes the text mesh to exactly the new string, so a longer value is not cut off.
		tmesh_val.maxChars = tmesh_val.text.Length;
		transform.localScale = new Vector3(1, 1, 1);
		
		spr_arrow.color = new Color(spr_arrow.color.r, spr_arrow.color.g, spr_arrow.color.b, 1);
		spr_bg.color = new Color(spr_bg.color.r, spr_bg.color.g, spr_bg.color.b, 1);
		tmesh_val.color = new Color(tmesh_val.color.r, tmesh_val.color.g, tmesh_val.color.b, 1);

		if (g0 != null) g0.complete();
		
		// A relative scale of (0, 0.2, 0) with two ping-pong iterations raises the Y scale by 0.2
		// and brings it back, at 0.1 s each way; any earlier pop is completed first.
		g0 = Go.to(transform, 0.1f, new GoTweenConfig().scale(new Vector3(0, 0.2f, 0), true).setEaseType(GoEaseType.SineOut).setIterations(2, GoLoopType.PingPong), true);
		
		Go.Wait(this,0.8f,(obj)=>
		{
			Finish();			
		});
	}
	
	private void Finish()
	{
		if (g1 != null) g1.complete();
		
		// A relative color change of (0,0,0,-1) takes alpha from the 1 set in Set down to 0.
		g1 = Go.to(spr_arrow, 0.2f, new GoTweenConfig().colorProp("color", new Color(0, 0, 0, -1), true)
			.setEaseType(GoEaseType.SineOut), true);
		
		if (g2 != null) g2.complete();
		
		g2 = Go.to(spr_bg, 0.2f, new GoTweenConfig().colorProp("color", new Color(0, 0, 0, -1), true)
			.setEaseType(GoEaseType.SineOut), true);
		
		if (g3 != null) g3.complete();
		
		g3 = Go.to(tmesh_val, 0.2f, new GoTweenConfig().colorProp("color", new Color(0, 0, 0, -1), true).setEaseType(GoEaseType.SineOut), true);
	}
}
