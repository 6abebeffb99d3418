/*
 * Splash screen: hides the cursor and fades the white background out after 0.5 s. After 3 s it
 * fades the black background in and loads StartScene when that fade ends.
 */
using UnityEngine;

public class UnityJam : MonoBehaviour {

    [SerializeField]
    tk2dBaseSprite spr_whiteBg;
    [SerializeField]
    tk2dBaseSprite spr_blackBg;

    void Awake()
    {
        Screen.showCursor = false;   
    }

    void Start () {
        Go.to(spr_whiteBg, 0.3f, new GoTweenConfig().colorProp("color", new Color(1, 1, 1, 0)).setEaseType(GoEaseType.SineOut).setDelay(0.5f));
        Go.Wait(this, 3, (obj) => {
            Go.to(spr_blackBg, 0.3f, new GoTweenConfig().colorProp("color", new Color(0, 0, 0, 1)).setEaseType(GoEaseType.SineOut).onComplete(_obj=>
            {Application.LoadLevel("StartScene");}));
        });
    }
}
