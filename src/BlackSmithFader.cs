/*
 * Shows a floating value with a coin icon: INI sets the text and sprite, restores full opacity,
 * pulses the scale, floats the object 200 units up over one second and fades both out in the last
 * 0.3 seconds.
 */
using UnityEngine;

public class BlackSmithFader : MonoBehaviour {

    [SerializeField]
	tk2dTextMesh tmesh_value;


    [SerializeField]
    tk2dBaseSprite spr_coin;

    void OnEnable()
    {
       
    }

	public void INI(string txt, string sprID)
	{
		tmesh_value.text = txt;
		spr_coin.SetSprite(sprID);

		// The fades below are relative, so alpha must be reset to 1 here or a reused fader would
		// start already transparent.
		tmesh_value.color = new Color (1f, 1f, 1f, 1f);
		spr_coin.color = new Color (spr_coin.color.r, spr_coin.color.g, spr_coin.color.b, 1f);

		Go.to (transform, 0.2f, new GoTweenConfig()
			.scale(0.2f, true)
			.setEaseType(GoEaseType.SineOut)
			.setIterations(2, GoLoopType.PingPong)
		);

		Go.to (transform, 1f, new GoTweenConfig()
			.localPosition(new Vector3(0, 200, 0), true)
			.setEaseType(GoEaseType.SineOut)
		);


		// A relative alpha change of -1 takes 1 to 0; the 0.7 s delay plus 0.3 s length ends the
		// fade with the 1 s rise.
		Go.to (tmesh_value, 0.3f, new GoTweenConfig ()
			.colorProp ("color", new Color (0f, 0f, 0f, -1f), true)
			.setEaseType (GoEaseType.SineOut)
			.setDelay(0.7f)
		);

		Go.to (spr_coin, 0.3f, new GoTweenConfig ()
			.colorProp ("color", new Color (0f, 0f, 0f, -1f), true)
			.setEaseType (GoEaseType.SineOut)
			.setDelay(0.7f)
		);
	}
}
