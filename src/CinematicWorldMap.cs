/*
 * Runs the world map intro cinematic: the camera rig rises, the intro dialog plays, and dialog
 * nodes trigger the cataclysm, the portal reveal and the switch to the playable map. Awake hooks
 * methods onto nodes 3, 4 and 7 of the "intro" dialog, so those nodes must exist before this
 * component wakes. Start tweens this transform up for three seconds, then opens the dialog.
 * PerformCataclism shakes the camera, flashes and swaps the land objects before resuming at node
 * 3. FinishCinematics clears the first-cinematic flag, hides the dialog and enables the
 * WorldMapController at act 0.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CinematicWorldMap : MonoBehaviour {

	[SerializeField]
	tk2dCamera _2dCamera;

	[SerializeField]
	tk2dBaseSprite spr_flash;

	[SerializeField]
	GameObject obj_introLands;

	[SerializeField]
	GameObject obj_mapLands;

    [SerializeField]
    DialogController _DialogController;

    [SerializeField]
    EasySprite_Circle_Fade fader;

    [SerializeField]
    List<GameObject> obj_portals;
    
	void Awake () 
	{

        transform.position = new Vector3(0, -1150, -900);

        // CameraFlash is parented here so it follows the rising tween; UnParent detaches it later.
        CameraFlash.Instance.transform.position = transform.position;
        CameraFlash.Instance.transform.parent = transform;

        DialogNodeRes.Dialogs["intro"][7].DialogEndAction += FinishCinematics;

        // The IEnumerator is created here but not run; only the dialog node starts it.
        DialogNodeRes.Dialogs["intro"][3].CoroutineAfterAction = PerformCataclism();

        DialogNodeRes.Dialogs["intro"][4].DialogNodeAction += ShowPortals;
	}

    void Start()
    {
        SoundManager.PlaySFX("pangea_appears");

        Go.to(transform, 3f, new GoTweenConfig()
            .position(new Vector3(0f,25f, -900f))
             .setEaseType(GoEaseType.SineInOut)
            .onComplete((AbstractGoTween obj) =>
            {
                ShowDialogs();
            }));

        // The listener gets a callback and 2f; once it calls back, CameraFlash is detached three
        // seconds later.
        Messenger.Broadcast("CameraBlackUnFadeTime", (System.Action)(()=>{
            Go.Wait(this, 3f, (AbstractGoTween obj) =>
            {
                UnParent();
            });
        }), 2f);

       
    }

    void UnParent()
    {
        CameraFlash.Instance.transform.parent = null;
    }

    void ShowDialogs()
    {
        Go.to(fader, 0.5f, new GoTweenConfig()
                    .floatProp("Alpha", 0.6f)
                    .setEaseType(GoEaseType.SineOut));

        _DialogController.ShowDialogBar("intro", 0);    
    
    }

    IEnumerator PerformCataclism()
    {
        Go.to(_DialogController.transform, 0.25f, new GoTweenConfig()
               .localPosition(new Vector3(0, -1100, 900))
                .setEaseType(GoEaseType.SineOut));

        // Lets the dialog bar slide out before the break sound plays.
        yield return new WaitForSeconds(0.25f);

        SoundManager.PlaySFX("pangea_break");

		spr_flash.gameObject.SetActive (true);

		// Integer Random.Range excludes its max, so each shake axis is in -30..29.
		Go.to (_2dCamera.transform, 2f, new GoTweenConfig ()
			.shake(new Vector3(Random.Range (-30, 30), Random.Range (-30, 30), 0f), GoShakeType.Position)
			.setEaseType(GoEaseType.SineInOut));

		// The flash peaks at 2 s (1 s delay plus 1 s in), the moment SwapLands runs, so the land
		// swap is hidden under white.
		Go.to (spr_flash, 1f, new GoTweenConfig ()
			.tk2dColorProp (new Color (1f, 1f, 1f, 1f))
			.setEaseType (GoEaseType.SineOut)
			.setIterations(2, GoLoopType.PingPong)
			.setDelay(1f)
		);

		Go.Wait (this, 2f, (AbstractGoTween obj) => {
			SwapLands();
		});

        // Waits until the ping-pong flash has faded before the dialog resumes at node 3.
        yield return new WaitForSeconds(3f);

        SoundManager.PlaySFX("Wizard/wizard_story_03");

        _DialogController.ShowDialogBar("intro", 3);

        _DialogController.dialogWawPiece++;
    }

	void SwapLands()
	{
		obj_mapLands.gameObject.SetActive (true);
		obj_introLands.gameObject.SetActive (false);
	}

	void FinishCinematics()
	{
        // Unsubscribes first, so a repeated node end cannot run this twice.
        DialogNodeRes.Dialogs["intro"][7].DialogEndAction -= FinishCinematics;
        Go.to(obj_mapLands.transform, 0.5f, new GoTweenConfig()
                .scale(1f)
                .setEaseType(GoEaseType.SineOut)
                .setDelay(0.5f)); 
        DataController.CurrentData.gameStatistics.data.isFirstCinematicEnabled = false;

        Go.to(_DialogController.transform, 0.25f, new GoTweenConfig()
               .localPosition(new Vector3(0, -1100, 900))
                .setEaseType(GoEaseType.SineOut)
                .onComplete((AbstractGoTween obj) =>
                {
                    _DialogController.gameObject.SetActive(false);
                }));

        obj_mapLands.GetComponent<WorldMapController>().enabled = true;

        // Act 0 is written to the save data and to the controller.
        DataController.CurrentData.gameStatistics.data.currentAct = 0;
        obj_mapLands.GetComponent<WorldMapController>().SetAct(0);
	}

    /// <summary>
    /// Slides the dialog bar down and then deactivates it, the same sequence FinishCinematics uses.
    /// </summary>
    void CloseDialog()
    {

        Go.to(_DialogController.transform, 0.25f, new GoTweenConfig()
               .localPosition(new Vector3(0, -1100, 900))
                .setEaseType(GoEaseType.SineOut)
                .onComplete((AbstractGoTween obj) =>
                {
                    _DialogController.gameObject.SetActive(false);
                }));
    }

    void ShowPortals()
    {
        // Unsubscribes so the portals pop only once.
        DialogNodeRes.Dialogs["intro"][4].DialogNodeAction -= ShowPortals;
        for (int u = 0; u < obj_portals.Count; u++)
        {
            // Null list entries are skipped.
            if(obj_portals[u] != null)
            {
                obj_portals[u].SetActive(true);
                Go.to(obj_portals[u].transform, 0.2f, new GoTweenConfig()
                    .scale(0.1f, true)
                    .setEaseType(GoEaseType.SineOut)
                    .setIterations(2, GoLoopType.PingPong));
            }
        }   
    }
}
