/*
 * Drives the on-screen hero figure. It caches the sprite set from a LayerBehaviour on the same
 * object and an Animator in its children. It tints or tweens those sprites between dim (0.15
 * grey), normal (0.5 grey) and white, fires animator states and triggers, plays quote sounds and
 * opens speech bubbles. INI must run before UnFadeHero, BlinkHero, BlinkPiece and SetDrawLayer,
 * because those read the cached sprite set. The enabled instance is published in a static field so
 * other scripts can reach it.
 */
using System;

using UnityEngine;

using System.Collections;
using System.Collections.Generic;



using I2.Loc;


using PathologicalGames;

public class HeroDummy : MonoBehaviour
{

    public Animator animation_hero;
    LayerBehaviour pieces;
 
    /// <summary>
    /// Holds the most recently enabled dummy. Disabling any dummy sets it to null, even if another
    /// dummy was enabled after it.
    /// </summary>
    public static  HeroDummy Instance;
    void OnEnable() {
        Instance = this;
    }
    void OnDisable() {
        Instance = null;
    }
    void Start()
    {
        animation_hero = transform.GetComponentInChildren<Animator>();

    }

    /// <summary>
    /// Asks the current hero's spec for a random quote id of the given type and plays it as a sound
    /// effect.
    /// </summary>
    public void PlayRandomSound(string QuoteType) {
        string rndID = DataController.CurrentData.current_hero.GetRandomQuoteID(QuoteType);
       
        SoundManager.PlaySFX(rndID);
    }

    public void INI()
    {
        pieces = this.GetComponent<LayerBehaviour>();
    }
    /// <summary>
    /// Also caches the animator and starts the endless idle loop. The id argument is not read here.
    /// </summary>
    public void INI(string id)
    {
        pieces = this.GetComponent<LayerBehaviour>();
        animation_hero = transform.GetComponentInChildren<Animator>();
        StartCoroutine(coUpdateIdleAnim());
    }
    /// <summary>
    /// Adds up frame time until it passes waitTime, fires the idle trigger, then resets. The first
    /// wait is 5 s. Later waits come from the integer Range overload, so they are whole seconds
    /// from 3 to 9. The loop runs until the coroutine is stopped with the object.
    /// </summary>
    IEnumerator coUpdateIdleAnim() {
        float idleTime = 0;
        float waitTime = 5f;
        while (true)
        {
            idleTime += Time.deltaTime / 1f;
		if (idleTime > waitTime ) {

                animation_hero.SetTrigger ("SwipeIdle_event");
              idleTime = 0;
                waitTime = UnityEngine.Random.Range(3, 10);

            }
            yield return 0;
        }
    }

    /// <summary>
    /// Sets the colours at once with no tween. Inactive heroes get 0.15 grey and active ones 0.5
    /// grey. These match the end colours of FadeHero and UnFadeHero.
    /// </summary>
    public void RenderDummy(bool isActive) {
        
        LayerBehaviour scp = this.GetComponent<LayerBehaviour>();
        if (!isActive)
        {
            for (int i = 0; i < scp.AllUnitySprites.Count; i++)
            {
                scp.AllUnitySprites[i].color = new Color(0.15f, 0.15f, 0.15f, 1);

            }
        }
        else {
            for (int i = 0; i < scp.AllUnitySprites.Count; i++) {
                scp.AllUnitySprites[i].color = new Color(0.5f, 0.5f, 0.5f, 1);
            
            }
        }
    
    }

    public void FadeHero() {
        LayerBehaviour scp = this.GetComponent<LayerBehaviour>();
        for (int i = 0; i < scp.AllUnitySprites.Count; i++) {
            StartCoroutine(_ChangeColor(scp.AllUnitySprites[i], scp.AllUnitySprites[i].color, new Color(0.15f, 0.15f, 0.15f, 1), 0.2f, null, EasingType.Sine, Easing.EaseIn));

        
        }
    }

    /// <summary>
    /// The bubble sits at the hero's position shifted 25 left and 275 up, because subtracting
    /// (25,-275,0) raises y. It closes itself after 2 s. A non-empty idCinematics also fires that
    /// animator trigger.
    /// </summary>
    public void PlayTextQuote(string textQuote,string idCinematics="") {
    

     List<string> _dialogs = new List<string>();

        _dialogs.Add (ScriptLocalization.Get(textQuote));


        GameObject instT = Instantiate (Resources.Load ("DialogBlob"), new Vector3 (0,0, 0), Quaternion.identity) as GameObject;

        Vector2[] size = { new Vector2 (350, 140) };


        instT.GetComponent<BlobController> ().INI (new string[]{ _dialogs [0]}, size, transform.position-new Vector3(25,-275,0), BLOBPOINTER.down, 0, "gui");

        instT.GetComponent<BlobController> ().EndByTime (2f);

        if(!string.IsNullOrEmpty(idCinematics))
            AnimationTrigger (idCinematics);
    }

    public void UnFadeHero() {

        for (int i = 0; i < pieces.AllUnitySprites.Count; i++)
        {
            StartCoroutine(_ChangeColor(pieces.AllUnitySprites[i], pieces.AllUnitySprites[i].color, new Color(0.5f, 0.5f, 0.5f, 1), 0.2f, null, EasingType.Sine, Easing.EaseIn));


        }
    }

    /// <summary>
    /// Turns every sprite white at once. The 0.1 s tween on the game object animates no property
    /// and only serves as a timer whose completion restores 0.5 grey.
    /// </summary>
    public void BlinkHero() {
        pieces.AllUnitySprites.ForEach(obj => obj.color = new Color(1, 1, 1, 1));
        Go.to(this.gameObject, 0.1f, new GoTweenConfig().onComplete(obj => {
            pieces.AllUnitySprites.ForEach(_obj => _obj.color = new Color(0.5f, 0.5f, 0.5f, 1));
    
        }));
    }

    /// <summary>
    /// Waits for delay, then lerps from StartColor to EndColor with easing; EaseOut is used when
    /// none is passed. An inactive sprite snaps straight to EndColor. Each frame adds
    /// deltaTime/time to t; for example, time 0.2 at 0.05 s frames ends after 4 steps. The final t
    /// can exceed 1. If the sprite is destroyed or deactivated mid-way, the loop stops and leaves
    /// the colour part-way.
    /// </summary>
    public static IEnumerator _ChangeColor(SpriteRenderer o, Color StartColor, Color EndColor, float time, Action act = null, EasingType ease = EasingType.Linear, Func<double, EasingType, float> easingFunction = null, float delay = 0)
    {


        yield return new WaitForSeconds(delay);
        float t = 0.0f;
        easingFunction = easingFunction ?? Easing.EaseOut;
        if (o == null)
            yield break;
        SpriteRenderer temp_sprite = o;
        if (!o.gameObject.activeSelf)
        {
            temp_sprite.color = EndColor;
            yield break;
        }


        while (t < 1.0f)
        {


            if (o == null || !o.gameObject.activeSelf)
                yield break;
            t += Time.deltaTime / time;



            temp_sprite.color = Color.Lerp(StartColor, EndColor, easingFunction(t, ease));




            yield return null;
        }

     

    }

    public void PlayAnimation(string id) {
        animation_hero.Play(id);
    
    
    
    }

    public void AnimationTrigger(string id)
    {
        animation_hero.SetTrigger(id);



    }


    /// <summary>
    /// Tweens the sprite at index id to white over time and plays two ping-pong iterations, so it
    /// goes to white and back. An id outside the list throws.
    /// </summary>
    public void BlinkPiece(int id, float time) {
        Go.to(pieces.AllUnitySprites[id], time, new GoTweenConfig().tk2dColorProp(new Color(1, 1, 1, 1), false).setEaseType(GoEaseType.SineInOut).setIterations(2, GoLoopType.PingPong));
    }


    /// <summary>
    /// Puts every piece on the same sorting layer and order.
    /// </summary>
    public void SetDrawLayer(int id,int orderId=0) {

        for (int i = 0; i < pieces.AllUnitySprites.Count; i++) {
            pieces.AllUnitySprites[i].renderer.sortingLayerID = id;
            pieces.AllUnitySprites[i].renderer.sortingOrder =orderId;
            
        
        }
    
    }



   
}
