/*
 * Draws a vertical bar for the floors reached and a localized count of floors left. After a
 * delayed first draw it redraws on each StartActions of the dungeon level. It deactivates itself
 * when beta keys are off.
 */
using UnityEngine;
using DG.Tweening;
using I2.Loc;

public class pcprogressbar : MonoBehaviour {
    [SerializeField]
    private tk2dSlicedSprite spr_progress;
    [SerializeField]
    private tk2dTextMesh tmesh_key;

    private void Awake()
    {
        if (!GlobalController.Instance.isBetaKeys)
        {
            this.gameObject.SetActive(false);
        }
    }

    private void Start()
    {
        Go.Wait(this, 1, (AbstractGoTween _obj)=>{
            INITIALIZE();
            });
    }
    private void OnDisable()
    {
        
    }

    private void INITIALIZE() {
        RenderBar();
        GameController.Instance.dungeonLevel.StartActions += RenderBar; ;
    }
    private void RenderBar(){
        // Float division avoids integer truncation: floor 5 of 20 gives 5/20*440 = 110, kept
        // between 10 and 440.
        float amt = Mathf.Clamp((float)GameController.Instance.dungeonLevel.currentFloor / (float)GameController.Instance.dungeonLevel.floorAmount * 440, 10, 440);
        DOTween.To(() => spr_progress.dimensions, x => spr_progress.dimensions = x, new Vector2(65, amt), 0.2f);
        // Five floors per needed key: keysNeed 2 at floor 7 leaves 3.
        int floorsneed = GlobalData.Instance.keysNeed*5 - GameController.Instance.dungeonLevel.currentFloor;
        string keytext = ScriptLocalization.Get("Twitch/MovesLeft")+"\n\n" + floorsneed; 
        tmesh_key.text = keytext;
        // maxChars is sized to the text so that the whole string renders.
        tmesh_key.maxChars = keytext.Length;
        if (floorsneed < 0)
        {
            // Nothing in this class reactivates the label once it is hidden.
            tmesh_key.gameObject.SetActive(false);
        }
        if (GlobalData.Instance.betaKeys.Count <= 0)
        {
            tmesh_key.gameObject.SetActive(false);
        }
    }
}
