/*
 * Drives a display-only hero figure. It caches the LayerBehaviour sprites to recolor, fade, blink
 * and re-layer them, and finds a named child Animator to play states and triggers. INI(string) or
 * SetAnim must run before the animation methods. An INI overload must run before the color
 * methods; SetDrawLayer fetches the sprites itself.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System;

public class CreatureDummy : MonoBehaviour {

	public Animator animation_hero;
	private	LayerBehaviour pieces;
	public Transform centerPosition;

	void OnEnable()
	{
	}

	void OnDisable()
	{
	}
	void Start()
	{
	}

	public	void INI()
    {

		pieces = GetComponent<LayerBehaviour>();
	}

    /// <summary>
    /// Finds the child named id plus .psd. The last of its direct children tagged center becomes
    /// the center point.
    /// </summary>
    public void SetAnim(string id)
    {
        animation_hero = transform.Find(id + ".psd").GetComponent<Animator>();
		for(int i=0; i<animation_hero.transform.childCount; i++)
		{
			GameObject tmp;
			if((tmp = animation_hero.transform.GetChild(i).gameObject) != null)
			{
				if(tmp.CompareTag("center"))
				{
					centerPosition = tmp.transform;
				}
			}
		}
    }

    public	void INI(string id)
    {
		
		pieces = GetComponent<LayerBehaviour>();
        animation_hero = transform.Find(id + ".psd").GetComponent<Animator>();
		StartCoroutine(coUpdateIdleAnim());
	}

	/// <summary>
	/// Fires the idle swipe trigger after 5 seconds, then again after a random whole 3 to 9 seconds
	/// each time. It loops until the coroutine stops or the object is disabled.
	/// </summary>
	IEnumerator coUpdateIdleAnim()
	{
		float idleTime = 0;
		float waitTime = 5f;
		while(true)
		{

			idleTime += Time.deltaTime/1f;
			if(idleTime  > waitTime)
			{
				animation_hero.SetTrigger("SwipeIdle_event");
				idleTime = 0;
				waitTime = UnityEngine.Random.Range(3,10);
			}
			yield return 0;
		}
	}

	/// <summary>
	/// Inactive dummies are tinted dark grey (0.15) and active ones mid grey (0.5), instantly.
	/// </summary>
	public	void RenderDummy(bool isActive)
	{
		if(!isActive)
		for(int i=0; i<pieces.AllUnitySprites.Count; i++)
		{
			pieces.AllUnitySprites[i].color = new Color(0.15f, 0.15f, 0.15f, 1f);
		}
		else
			for(int i=0; i<pieces.AllUnitySprites.Count; i++)
			{
				pieces.AllUnitySprites[i].color = new Color(0.5f, 0.5f, 0.5f, 1f);
			}
	}

	/// <summary>
	/// Fades over 0.2 seconds to the same dark grey as RenderDummy(false); UnFadeHero goes back to
	/// the active grey.
	/// </summary>
	public	void FadeHero()
    {

		for(int i=0; i<pieces.AllUnitySprites.Count; i++)
		{
			StartCoroutine(_ChangeColor(pieces.AllUnitySprites[i], pieces.AllUnitySprites[i].color, new Color(0.15f, 0.15f, 0.15f, 1f), 0.2f, null, EasingType.Sine, Easing.EaseIn));
		}
	}

	public	void UnFadeHero()
    {
		for(int i=0; i<pieces.AllUnitySprites.Count; i++)
		{
			StartCoroutine(_ChangeColor(pieces.AllUnitySprites[i], pieces.AllUnitySprites[i].color, new Color(0.5f, 0.5f, 0.5f, 1f), 0.2f, null, EasingType.Sine, Easing.EaseIn));
		}
	}

	/// <summary>
	/// Flashes each sprite to white and back, in two 0.1-second ping-pong iterations. Old tweens on
	/// each sprite are killed first so blinks don't stack.
	/// </summary>
	public	void BlinkHero()
	{

		var config = new GoTweenConfig()
			.setEaseType(GoEaseType.ExpoOut)
				.colorProp("color", new Color(1f, 1f, 1f, 1f), true)
				.setIterations(2, GoLoopType.PingPong)
				.setIsTo();
		for(int i=0; i<pieces.AllUnitySprites.Count; i++)
		{
			Go.killAllTweensWithTarget(pieces.AllUnitySprites[i]);
			var t = new GoTween(pieces.AllUnitySprites[i], 0.1f, config);
			t.autoRemoveOnComplete = true;
			Go.addTween(t);
		}
	}


	/// <summary>
	/// Advances t by frame time divided by time and lerps through the easing curve, which is
	/// EaseOut when none is given. It stops early if the sprite is destroyed or deactivated.
	/// </summary>
	public static IEnumerator _ChangeColor(SpriteRenderer o, Color StartColor, Color EndColor,  float time, System.Action act = null,EasingType ease = EasingType.Linear, Func<double, EasingType, float> easingFunction = null)
	{
		float t = 0;
		easingFunction = easingFunction ?? Easing.EaseOut;
		if(o == null)
			yield break;
		SpriteRenderer temp_sprite = o;
		while ( t < 1 )
		{
			if(o == null || !(o.gameObject.activeSelf))
			{
				yield break;
			}
			t += Time.deltaTime/time;
			temp_sprite.color = Color.Lerp(StartColor, EndColor,  easingFunction( t, ease ));
			yield return null;
		}
	}

	public	void	PlayAnimation(string id)
	{
		animation_hero.Play(id);
	}

	public  void    AnimationTrigger(string id)
	{
		animation_hero.SetTrigger(id);
	}

	/// <summary>
	/// Fetches the sprites if INI has not run, then gives each one the same sorting layer and
	/// order.
	/// </summary>
	public void SetDrawLayer(int id, int orderId = 0)
	{
		if(pieces == null)
			pieces = GetComponent<LayerBehaviour>();
		for(int i=0; i<pieces.AllUnitySprites.Count; i++)
		{
			pieces.AllUnitySprites[i].renderer.sortingLayerID = id;
			pieces.AllUnitySprites[i].renderer.sortingOrder = orderId;
		}
	}
}
