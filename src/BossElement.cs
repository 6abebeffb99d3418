/*
 * Spawns a boss element icon. INI picks a random type from the weights array, shows its sprite,
 * fades it in, pops its scale up from zero and drops it 600 units down.
 */
using UnityEngine;

public class BossElement : MonoBehaviour
{
	[SerializeField]
	private tk2dBaseSprite spr_element;

	public TYPEBOSSELEMENT element;

	public Transform selfTransform;

	void Awake()
	{
		selfTransform = transform;
	}

	public void INI()
	{
		transform.localScale = new Vector3(0,0,0);
        float[] chances = new float[]{53,4,43};
        int chance_id = chances.ReturnRandom();

		// The index from ReturnRandom is cast straight to the enum. A value other than sword,
		// heart or skull leaves the sprite unchanged.
		element = (TYPEBOSSELEMENT)chance_id;

		switch (element) {
		    case TYPEBOSSELEMENT.sword:
				spr_element.SetSprite("pic_sword");
			    break;
		    case TYPEBOSSELEMENT.heart:
				spr_element.SetSprite("pic_heart");
			    break;
		    case TYPEBOSSELEMENT.skull:
				spr_element.SetSprite("pic_skull");
			    break;
		}

		spr_element.color = new Color(0,0,0,0);
		Go.to(spr_element,  0.3f, new GoTweenConfig().tk2dColorProp(new Color(0,0,0,1), true).setEaseType(GoEaseType.SineOut));

		Go.to(selfTransform,  0.2f, new GoTweenConfig().scale(1, false).setEaseType(GoEaseType.BackOut));
		Go.to(selfTransform, 0.7f, new GoTweenConfig().localPosition(new Vector3(0, -600, 0), true).setEaseType(GoEaseType.SineIn).setDelay(0.1f));
	}
}
