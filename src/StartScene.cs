/*
 * Startup scene that fades between splash logos and then loads "mainMenu". When onlySelsaDex is
 * set it shows one logo; otherwise it swaps the first logo for the second midway. It hides the
 * cursor. In showcase mode it also clears the global initialized flag and deletes save slots 1–3
 * with their cached data.
 */
using UnityEngine;
using System.Collections.Generic;

public class StartScene : MonoBehaviour
{
	[SerializeField]
	private List<GameObject> obj_logos = new List<GameObject>();
	[SerializeField]
	private tk2dBaseSprite spr_bg;

	[SerializeField] private bool onlySelsaDex;
	
	void Awake ()
	{
		if (!onlySelsaDex) {
			StartShowingLogos();
		} else 
		{
			ShowSelsaDexLogo();
		}
		Screen.showCursor = false;

		//---SHOWCASE ONLY
		if (GlobalData.Instance != null && GlobalData.Instance.isShowcase && AdvanceSingleton<GlobalController>.Instance != null) {
			if (AdvanceSingleton<GlobalController>.Instance.HaveInitialized) {
				AdvanceSingleton<GlobalController>.Instance.HaveInitialized = false;
			}
			// Each existing slot file is deleted and removed from the cached save data, and the
			// current save is cleared, so the showcase starts from scratch.
			if (ES2.Exists("saveFile_" + 1 + ".rw")){
				ES2.Delete("saveFile_" + 1 + ".rw");
				DataController.saveDatasDictionary.Remove(1);
				DataController.CurrentData = null;
			}
			if (ES2.Exists("saveFile_" + 2 + ".rw")){
				ES2.Delete("saveFile_" + 2 + ".rw");
				DataController.saveDatasDictionary.Remove(2);
				DataController.CurrentData = null;
			}
			if (ES2.Exists("saveFile_" + 3 + ".rw")){
				ES2.Delete("saveFile_" + 3 + ".rw");
				DataController.saveDatasDictionary.Remove(3);
				DataController.CurrentData = null;
			}
		}
	}

	private void CloudOnceInitializeComplete() {
		StartShowingLogos();
	}

	private void ShowSelsaDexLogo()
	{
		Go.Wait (this, 0.1f, delegate(AbstractGoTween obj) {
			Go.to (spr_bg, 0.3f, new GoTweenConfig().colorProp("color", new Color(0,0,0,0)).setEaseType(GoEaseType.ExpoIn));
		});
		
		// The single-logo path fades to black at 2s and loads the menu once the fade completes.
		Go.Wait (this, 2, delegate(AbstractGoTween obj) {
			
			Go.to (spr_bg, 0.2f, new GoTweenConfig().colorProp("color", new Color(0,0,0,1)).setEaseType(GoEaseType.ExpoIn).onComplete(delegate(AbstractGoTween compl) {
				Application.LoadLevel("mainMenu");
			}));
		});
	}

	private void StartShowingLogos()
	{
		Go.Wait (this, 0.1f, delegate(AbstractGoTween obj) {
			Go.to (spr_bg, 0.3f, new GoTweenConfig().colorProp("color", new Color(0,0,0,0)).setEaseType(GoEaseType.ExpoIn));
		});

		// At 1.5s the screen fades to black and back over two 0.2s ping-pong steps. The logo swap
		// at 1.7s lands while it is black, so obj_logos needs at least two entries.
		Go.Wait (this, 1.5f, delegate(AbstractGoTween obj) {
			Go.to (spr_bg, 0.2f, new GoTweenConfig().colorProp("color", new Color(0,0,0,1)).setEaseType(GoEaseType.ExpoIn).setIterations(2, GoLoopType.PingPong));
			Go.Wait (this, 0.2f, delegate(AbstractGoTween _obj) {
				obj_logos[0].gameObject.SetActive(false);
				obj_logos[1].gameObject.SetActive(true);
			});
		});
		
		// At 3s the screen fades to black, and the menu loads only when that fade completes.
		Go.Wait (this, 3, delegate(AbstractGoTween obj) {
			
			Go.to (spr_bg, 0.2f, new GoTweenConfig().colorProp("color", new Color(0,0,0,1)).setEaseType(GoEaseType.ExpoIn).onComplete(delegate(AbstractGoTween compl) {
				Application.LoadLevel("mainMenu");
			}));
		});
	}
    
	void Start ()
	{
	}
}
