/*
 * Base class for pop-up menus. CoEnable runs the subclass INI and plays a sound. It then animates
 * a dark backdrop and the menu panel in by the chosen start transition, calling OpenAction when
 * the panel arrives. Exit animates them out by the chosen end transition. EndHandler then fires
 * the global end event, OnComplete and endAction, and destroys or despawns the object. Subclasses
 * override INI and call base.INI so that the hashtable is stored and the optional SendMessage
 * fires.
 */
using UnityEngine;
using System.Collections;

public class Menu_base : MonoBehaviour
{
    public enum STARTTRANSITION
    {
        unfadeSlide,
        slide,
        scale,
        slideTo
    }

    public enum ENDTRANSITION
    {
        fadeSlide,
        slide,
        scale,
        slideHor,
        slideDown
    }

    #region -----STATIC-----

    /// <summary>
    /// Starts as an empty lambda and is invoked without a null check, just before each menu's start
    /// transition.
    /// </summary>
    public static MenuCallBack menuCallBack = (_this) => { };
    /// <summary>
    /// Receives the menuID when any menu finishes exiting; it starts as an empty lambda.
    /// </summary>
    public static MenuCallBackGeneric<string> menuCallBackGlobalEndEvent = (GUID) => { };

    #endregion

    #region -----PRIVATE-----



    #endregion

    #region -----PROTECTED-----

    protected AbstractGoTween _tween_start = null;
    protected AbstractGoTween _tween_end = null;

    #endregion

    #region -----PROPERTIES-----

    [SerializeField]
    private string poolID = "Menus";

    [SerializeField]
    private string menuID = "none";

    [SerializeField]
    private bool isDestroy = false;

    [SerializeField]
    private STARTTRANSITION en_startTransition;

    [SerializeField]
    private ENDTRANSITION en_endtransition;

    /// <summary>
    /// OnEnable, CoEnable and Exit use this backdrop directly; only Awake checks it for null.
    /// </summary>
    [SerializeField]
    private GameObject obj_black = null;

    [SerializeField]
    protected GameObject obj_menu = null;

    /// <summary>
    /// Only the scale transition uses this value, taking its x and its y plus extraY.
    /// </summary>
    [SerializeField]
    private Vector3 startPos = new Vector3(0f, 0f, 0f);

    /// <summary>
    /// Added to the panel's target y in every start transition; for example, 30 gives a target of
    /// (0, 30, -2).
    /// </summary>
    [SerializeField]
    private float extraY = 0f;

    /// <summary>
    /// When false, CoEnable returns before INI, so the menu is neither initialized nor animated.
    /// </summary>
    [SerializeField]
    private bool IsEnabling = true;

    /// <summary>
    /// An empty string skips the open sound.
    /// </summary>
    [SerializeField]
    private string notification_sound = "window_open";

    #endregion

    #region -----PUBLIC-----

    public GameObject sendMessageTarget;
    public string methodName;

    /// <summary>
    /// EndHandler runs this once and then replaces it with a no-op, so it fires only on the first
    /// exit after it is set.
    /// </summary>
    protected System.Action endAction = null;

    /// <summary>
    /// Never cleared, so it fires on every exit.
    /// </summary>
    public System.Action<Menu_base> OnComplete = null;

    #endregion

    /// <summary>
    /// Holds the table from the last INI, and ReturnHash returns it.
    /// </summary>
    private System.Collections.Hashtable hash = null;

    #region -----UNITY METHODS-----

    protected virtual void Awake()
    {
        if (obj_black != null)
            obj_black.GetComponent<tk2dBaseSprite>().CreateSimpleBoxCollider();
    }
    
    protected virtual void OnEnable()
    {
        // Each enable forces the backdrop width to 2800 and keeps its height.
        obj_black.GetComponent<tk2dSlicedSprite>().dimensions = new Vector2(2800f, obj_black.GetComponent<tk2dSlicedSprite>().dimensions.y);

        // Fades the backdrop to 75% black over 0.2 s.
        GoTweenChain chain = new GoTweenChain(new GoTweenCollectionConfig().setIterations(1));

        GoTweenConfig conf = new GoTweenConfig()
            .setEaseType(GoEaseType.BackInOut)
            .colorProp("color", new Color(0f, 0f, 0f, 0.75f));

        GoTween tw = new GoTween(
           obj_black.GetComponent<tk2dBaseSprite>(), 0.2f, conf);
        chain.append(tw);

        AbstractGoTween startTween = chain;
        startTween.autoRemoveOnComplete = true;
        startTween.play();
    }

    protected virtual void OnDisable()
    {
        // Undoes the offsets and scale left by the end transitions, so a reused menu starts at
        // local (0,0,1) at unit scale.
        obj_menu.transform.localPosition = new Vector3(0f, 0f, 1f);
        obj_menu.transform.localScale = new Vector3(1f, 1f, 1f);
    }
    #endregion

    #region -----METHODS-----

    public System.Collections.Hashtable ReturnHash()
    {
        return hash;
    }

    protected virtual void INI(Hashtable h)
    {
        hash = h;

        // SendMessage is called only when a target is assigned; DontRequireReceiver means a
        // missing method raises no error.
        if (sendMessageTarget != null)
            DoSendMessage();
    }

    protected void DoSendMessage()
    {
        sendMessageTarget.SendMessage(methodName, SendMessageOptions.DontRequireReceiver);
    }

    public void ExtraINI(Hashtable h)
    {

    }

    protected virtual void OpenAction()
    {
    }

    public void CoEnable(Hashtable h)
    {
        if (!IsEnabling)
            return;

        // INI runs before the sound and the tweens, so subclass content is in place before
        // anything animates.
        INI(h);

        if (notification_sound != System.String.Empty)
            SoundManager.PlaySFX(notification_sound);

        // The backdrop is made fully transparent so the start transitions can fade it up from
        // zero.
        obj_black.GetComponent<tk2dBaseSprite>().color = new Color(0f, 0f, 0f, 0f);

        Vector3 pos = new Vector3(0f, 0f + extraY, -2f);

        menuCallBack(this);
        switch (en_startTransition)
        {
            // Chains the 0.2 s backdrop fade with a 0.6 s panel move, so OpenAction runs after
            // both, about 0.8 s in.
            case STARTTRANSITION.unfadeSlide:
                {
                    GoTweenChain chain = new GoTweenChain(new GoTweenCollectionConfig().setIterations(1));
                    GoTweenConfig conf = new GoTweenConfig()
                        .setEaseType(GoEaseType.BackInOut)
                        .colorProp("color", new Color(0f, 0f, 0f, 0.75f));
                    GoTween tw = new GoTween(
                       obj_black.GetComponent<tk2dBaseSprite>(), 0.2f, conf);
                    chain.append(tw);

                    conf = new GoTweenConfig()
                        .setEaseType(GoEaseType.BackOut)
                        .localPosition(new Vector3(pos.x, pos.y, pos.z))
                        .onComplete((obj) => OpenAction()).setIsTo();
                    tw = new GoTween(
                       obj_menu.transform, 0.6f, conf);
                    chain.append(tw);

                    AbstractGoTween startTween = chain;
                    startTween.autoRemoveOnComplete = true;
                    startTween.play();
                    break;
                }
            // slide and slideTo behave identically: a 0.3 s expo-out move of the panel, with no
            // backdrop tween in this branch.
            case STARTTRANSITION.slide:
            case STARTTRANSITION.slideTo:
                {
                    GoTweenChain chain = new GoTweenChain(new GoTweenCollectionConfig().setIterations(1));

                    GoTweenConfig conf = new GoTweenConfig().setEaseType(GoEaseType.ExpoOut)
                                                            .localPosition(new Vector3(pos.x, pos.y, pos.z))
                                                            .onComplete((obj) => OpenAction())
                                                            .setIsTo();
                    GoTween tw = new GoTween(
                       obj_menu.transform, 0.3f, conf);
                    chain.append(tw);

                    AbstractGoTween startTween = chain;
                    startTween.autoRemoveOnComplete = true;
                    startTween.play();
                    break;
                }

            // Places the panel at startPos at zero scale and grows it to full size over 0.3 s. The
            // backdrop fade runs in parallel rather than chained.
            case STARTTRANSITION.scale:
                {
                    obj_menu.transform.localPosition = new Vector3(startPos.x, startPos.y + extraY, pos.z);
                    obj_menu.transform.localScale = new Vector3(0f, 0f, 0f);

                    Go.to(obj_menu.transform, 0.3f, 
                        new GoTweenConfig().onComplete(_o => OpenAction())
                        .vector3Prop("localScale", new Vector3(1f, 1f, 1f))
                        .setEaseType(GoEaseType.BackOut), true);

                    Go.to(obj_black.GetComponent<tk2dBaseSprite>(), 0.2f, 
                        new GoTweenConfig()
                        .setEaseType(GoEaseType.BackInOut)
                        .colorProp("color", new Color(0f, 0f, 0f, 0.75f)), 
                        true);

                    break;
                }

        }
    }

    private void Start()
    {
    }

    protected virtual void ParseText(HEXCOLORBASE hexColor)
    {

    }

    /// <summary>
    /// Every transition also gets the 0.3 s backdrop fade added below, and EndHandler is reached
    /// through the transition's own completion.
    /// </summary>
    public virtual void Exit()
    {
        Vector3 pos = new Vector3(0f, 0f, -1f);

        SoundManager.PlaySFX("window_close");
        switch (en_endtransition)
        {
            // Moves the world position, not the local one, to y -1000 over 0.15 s. It then fades
            // the backdrop, and that fade's completion calls EndHandler about 0.3 s in.
            case ENDTRANSITION.fadeSlide:
                {
                    GoTweenChain chain = new GoTweenChain(new GoTweenCollectionConfig());

                    GoTweenConfig conf = new GoTweenConfig()
                        .setEaseType(GoEaseType.CubicIn)
                        .position(new Vector3(pos.x, pos.y - 1000f, pos.z)).setIsTo();
                    GoTween tw = new GoTween(
                       obj_menu.transform, 0.15f, conf);
                    chain.append(tw);

                    conf = new GoTweenConfig()
                        .setEaseType(GoEaseType.CubicIn)
                        .onComplete(this.EndHandler)
                        .colorProp("color", new Color(0f, 0f, 0f, 0f));
                    tw = new GoTween(
                       obj_black.GetComponent<tk2dBaseSprite>(), 0.15f, conf);
                    chain.append(tw);

                    AbstractGoTween endTween = chain;
                    endTween.autoRemoveOnComplete = true;
                    endTween.play();

                    break;
                }
            // Moves the panel to local (0, 480, 100) over 0.15 s.
            case ENDTRANSITION.slide:
                {
                    GoTweenChain chain = new GoTweenChain(new GoTweenCollectionConfig().setIterations(1));
                    GoTweenConfig conf = new GoTweenConfig().setEaseType(GoEaseType.CubicIn)
                                                            .localPosition(new Vector3(pos.x, pos.y + 480f, 100f))
                                                            .onComplete(EndHandler)
                                                            .setIsTo();
                    GoTween tw = new GoTween(
                       obj_menu.transform, 0.15f, conf);
                    chain.append(tw);
                    AbstractGoTween endTween = chain;
                    endTween.autoRemoveOnComplete = true;
                    endTween.play();

                    break;
                }
            // Shrinks the panel to zero while moving it by (200, -300) and rotating it -25
            // degrees, all relative. EndHandler resets the rotation.
            case ENDTRANSITION.scale:
                {
                    GoTweenConfig conf = new GoTweenConfig()
                        .setEaseType(GoEaseType.Linear)
                        .onComplete(this.EndHandler)
                        .scale(new Vector3(0f, 0f, 0f))
                        .position(new Vector3(200f, -300f, 0f), true)
                        .localRotation(new Vector3(0f, 0f, -25f), true)
                        .setIsTo();
                    GoTween tw = new GoTween(
                       obj_menu.transform, 0.3f, conf);
                    tw.autoRemoveOnComplete = true;
                    Go.addTween(tw);

                    break;
                }
            // Shrinks the panel to zero while moving it 1200 units right, relative.
            case ENDTRANSITION.slideHor:
                {
                    GoTweenConfig conf = new GoTweenConfig()
                        .setEaseType(GoEaseType.Linear)
                        .onComplete(this.EndHandler)
                        .scale(new Vector3(0f, 0f, 0f))
                        .position(new Vector3(1200f, 0f, 0f), true)
                        .setIsTo();
                    GoTween tw = new GoTween(
                       obj_menu.transform, 0.3f, conf);
                    tw.autoRemoveOnComplete = true;
                    Go.addTween(tw);

                    break;
                }

            // Drops the panel 1200 units, relative, over 0.4 s.
            case ENDTRANSITION.slideDown:
                Go.to(obj_menu.transform, 0.4f,
                    new GoTweenConfig()
                    .vector3Prop("localPosition", new Vector3(0f, -1200f, 0f), true)
                    .setEaseType(GoEaseType.ExpoIn)
                    .onComplete(this.EndHandler), 
                    true);
                break;
        }

        // Added for every transition; for fadeSlide it runs alongside the chain's own backdrop
        // tween.
        GoTweenConfig conf2 = new GoTweenConfig()
                        .setEaseType(GoEaseType.CubeIn)
                        .colorProp("color", new Color(0f, 0f, 0f, 0f))
                        .setIsTo();
        GoTween tw2 = new GoTween(
        obj_black.GetComponent<tk2dBaseSprite>(), 0.3f, conf2);
        tw2.autoRemoveOnComplete = true;
        Go.addTween(tw2);
    }

    /// <summary>
    /// The callbacks all run while the object still exists, before it is destroyed or despawned.
    /// </summary>
    protected virtual void EndHandler(AbstractGoTween tw)
    {
        obj_menu.transform.localEulerAngles = new Vector3(0f, 0f, 0f);

        menuCallBackGlobalEndEvent.Invoke(menuID);
        if (OnComplete != null)
        {
            OnComplete(this);
        }

        if (endAction != null)
        {
            endAction();
        }
        endAction = () => { };

        if (isDestroy)
        {
            Destroy(gameObject);
        }
        else if (PathologicalGames.PoolManager.Pools[poolID].IsSpawned(transform))
        {
            // Despawning through poolmanager
            PathologicalGames.PoolManager.Pools[poolID].Despawn(transform);
        }
        else
        {
            Destroy(gameObject);
        }

    }
    #endregion
}
