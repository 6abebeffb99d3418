/*
 * Plays the start-menu intro and waits for the player's click. StartMenu fades a black cover away,
 * moves the main camera and starts a looping window glow; after delays it plays the scene
 * animation and pulses the start texts. A coroutine then waits for a left mouse press, broadcasts
 * "SetHeroes", stops the pulses, fades the texts out and moves the camera down.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ControllerMenuStart : MonoBehaviour
{
    #region SINGLETON
    static ControllerMenuStart _use;
    public static ControllerMenuStart use
    {
        get
        {
            if (_use == null)
            {
                // Looks the instance up by the object name "menu_1" on first access; if no such
                // object exists, Find returns null and GetComponent throws.
                _use = GameObject.Find("menu_1").GetComponent<ControllerMenuStart>();
            }
            return _use;
        }
        set
        {
            _use = value;
        }
    }
    void OnApplicationQuit()
    {
        // Clears the cached instance, so a later access searches the scene again instead of
        // returning a destroyed component.
        use = null;
    }
    #endregion
    #region VARIABLES
    [SerializeField]
    private Animator anim;      

    [SerializeField]
    private tk2dBaseSprite bg_black;

    [SerializeField]
    private tk2dBaseSprite sprite_windowsGlow;
    
    [SerializeField]
    private List<tk2dTextMesh> list_startText;

    #endregion
    
    #region FUNCTIONS
    void Awake()
    {
        // Makes the cover fully opaque, so the scene starts hidden until StartMenu fades its alpha
        // to 0 over one second after a 0.5 second delay.
        bg_black.color = new Color(1, 1, 1, 1);
    }
	void Start () 
	{
	    
	}
    //Windows flicker
    void SetCastleWindowsGlow()
    {
        GoTweenConfig goConfigScreen = new GoTweenConfig()
            .setEaseType(GoEaseType.ExpoIn)
            .setIterations(-1, GoLoopType.PingPong)
            .colorProp("color", new Color(1f, 0.8745098f, 0.16078432f, 1), false)
            .setDelay(2.0f);
        GoTween goTweenScreen = new GoTween(sprite_windowsGlow, 2.0f, goConfigScreen);
        Go.addTween(goTweenScreen);
    }
	public void StartMenu()
    {
        //Screen
        GoTweenConfig goConfigScreen = new GoTweenConfig()
            .setEaseType(GoEaseType.ElasticInOut)
            .colorProp("color", new Color(1, 1, 1, 0), false)
            .setDelay(0.5f);
        GoTween goTweenScreen = new GoTween(bg_black, 1.0f, goConfigScreen);
        Go.addTween(goTweenScreen);
        //Camera
        GoTweenConfig goConfig = new GoTweenConfig()
               .setEaseType(GoEaseType.ExpoIn)
               .setDelay(0.5f)
               .position(new Vector3(0, 0, -1000), false); 

        GoTween gotween = new GoTween(Camera.main.transform, 1.5f, goConfig);

        Go.addTween(gotween); 

        SetCastleWindowsGlow();

        // Invoke finds methods by their string name, so renaming AnimateScene or StartText
        // silently stops these calls.
        Invoke("AnimateScene", 0.5f);
       
        Invoke("StartText", 2f);
    }
    void AnimateScene()
    {
        anim.Play("anim_startScreen");
    }
    void StartText()
    {
        List<GoTween> listTweens = new List<GoTween>();
        foreach (tk2dTextMesh tMesh in list_startText)
        {
            GoTweenConfig configScreen = new GoTweenConfig()
            .setEaseType(GoEaseType.ExpoIn)
            .setIterations(-1, GoLoopType.PingPong)
            .colorProp("color", new Color(tMesh.color.r, tMesh.color.g, tMesh.color.b, 1), false);

            GoTween tweenScreen = new GoTween(tMesh, 0.75f, configScreen);

            Go.addTween(tweenScreen);

            listTweens.Add(tweenScreen);
        }
        StartCoroutine(coUpdate(listTweens));       
    }
    IEnumerator coUpdate(List<GoTween> tweens)
    {
        while (true)
        {
            if (Input.GetMouseButtonDown(0))
            {
                break;
            }
            // Resumes next frame, so the mouse is checked once per frame.
            yield return 0;
        }
        Messenger.Broadcast("SetHeroes");
        foreach (GoTween t in tweens)
        {
            // Stops the endless pulses first, so they don't fight the fade-out tweens over the
            // same colour.
            t.destroy();
        }
        foreach (tk2dTextMesh tMesh in list_startText)
        {
            GoTweenConfig configScreen = new GoTweenConfig()
            .setEaseType(GoEaseType.ElasticInOut)
        .colorProp("color", new Color(tMesh.color.r, tMesh.color.g, tMesh.color.b, 0), false);
            GoTween tween = new GoTween(tMesh, 0.25f, configScreen);
            Go.addTween(tween);
            tweens.Add(tween);
        }
        // Waits for the 0.25 second fade, so the camera moves only after the texts are invisible.
        yield return new WaitForSeconds(0.25f);
        GoTweenConfig configCameraMove = new GoTweenConfig()
       .setEaseType(GoEaseType.ExpoIn)
       .position(new Vector3(0, -1000, -1000), false);

        GoTween tweenCameraMove = new GoTween(Camera.main.transform, 0.4f, configCameraMove);

        Go.addTween(tweenCameraMove);
    }
    #endregion
}
