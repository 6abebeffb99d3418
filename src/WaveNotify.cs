/*
 * A temporary wave banner. INI sets the text, slides the banner up 100 units relative, fades the
 * background to half alpha and the text to opaque white. After the given time, Hide fades both out
 * over 0.25 s and destroys the object 0.3 s later.
 */
using UnityEngine;

public class WaveNotify : MonoBehaviour
{
	[SerializeField]
	private tk2dBaseSprite spr_bg;

	[SerializeField]
	private tk2dTextMesh tMesh_waves;

	[SerializeField]
	private Transform selfTransform;
	
	private void Awake()
	{
		// Overwrites any serialized value with this object's own transform.
		selfTransform = transform;
	}

	public void INI(string text, float time)
	{
		tMesh_waves.text = text;
		// maxChars is matched to the text length so that the full string can render.
		tMesh_waves.maxChars = tMesh_waves.text.Length;

		Go.to(selfTransform, 0.3f, 
			  new GoTweenConfig().localPosition(new Vector3(0f, 100f, 0f), true)
								 .setEaseType(GoEaseType.BackInOut), true);

        Go.to(spr_bg, 0.5f,
              new GoTweenConfig().tk2dAlpha(spr_bg.color, 0.5f)
                                 .setEaseType(GoEaseType.BackInOut), true);

        Go.to(tMesh_waves, 0.5f,
              new GoTweenConfig().colorProp("color", new Color(1f, 1f, 1f, 1f))
                                 .setEaseType(GoEaseType.BackInOut), true);

		// The time counts from the start of INI and includes the fade-in. For example, time 2
		// means Hide runs at 2 s and the object is destroyed at 2.3 s.
		Go.Wait(this, time, (obj) =>
		                            	{
		                            		Hide();
		                            	});
	}

	private void Hide()
	{
        Go.to(spr_bg, 0.25f,
              new GoTweenConfig().tk2dAlpha(spr_bg.color, 0f)
                                  .setEaseType(GoEaseType.Linear), true);

        Go.to(tMesh_waves, 0.25f,
              new GoTweenConfig().colorProp("color", new Color(1f, 1f, 1f, 0f))
                                 .setEaseType(GoEaseType.Linear), true);

		Go.Wait(this, 0.3f, (obj) =>
		                            	{
		                            		Destroy(gameObject);
		                            	});
	}
}
