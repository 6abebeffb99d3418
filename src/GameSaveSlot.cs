using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Security;
using System.Security.Cryptography;
using I2.Loc;


public class GameSaveSlot : MonoBehaviour {

	[SerializeField] Collider slotCollider;
	[SerializeField] SLOTSTATUS slotStatus;
	[SerializeField] int slot_number;
	[SerializeField] tk2dBaseSprite selfSprite;

	[SerializeField] Button_listener button_confirmErase;
	[SerializeField] Button_listener button_cancelErase;


	[SerializeField] List<GameObject> objs_slotStates;

	[SerializeField] GameObject objs_currentState;

	[SerializeField] Button_listener button_icloud;

	[SerializeField] Button_listener button_erase;
	[SerializeField] GameObject obj_star;
	[SerializeField] List<tk2dTextMesh> activeGameTextMeshes = new List<tk2dTextMesh>();
       
	public static bool isClicked;


	public void ClickSlot()
	{
		
		if (isClicked)
		{
			return;
		}
		#if UNITY_IOS
		IOSNativeUtility.ShowPreloader();
		#endif

		isClicked = true; // we need this so as to not allow clicking slot whilst animating


		if (ES2.Exists("saveFile_" + slot_number + ".rw"))
		{
			DataController.CurrentData = DataController.saveDatasDictionary[slot_number];
			GlobalController.Instance.InitializeSpecs();
	        DataController.CurrentData.LoadGame();
		}
		else
		{
			Controller_menuChooseHero.Instance.DeleteAllTowers();

			
			slotStatus = GameSaveSlot.SLOTSTATUS.filled;
			DataController.CurrentData = new DataController(slot_number).CreateData();
			GlobalController.Instance.AddSkillSpecs();
	        DataController.CurrentData.SaveGame();

			Controller_menuChooseHero.Instance.INITIALIZE();
			
		}


        MainMenu.Instance.OpenHeroChooseMenu(null);

		Go.Wait(this, 0.5f, obj => {
			RenderSlot();
		});

		Invoke("AllowToClick", 1f);


	}

    // Allow to click slot after 1 second
	void AllowToClick()
	{
		isClicked = false;
	}


	public void EraseSlot()
	{
		slotStatus = GameSaveSlot.SLOTSTATUS.erasing;
		RenderSlot();
	}

	public void SaveToiCloud()
	{

		switch(slotStatus)
		{
			case SLOTSTATUS.empty:

				LoadiCloudHandler();

				break;
			case SLOTSTATUS.filled:

				SaveiCloudHandler();

				break;
		}

		
	}






	void Awake()
	{


	}


	void SaveiCloudHandler()
	{
		StartCoroutine(IcloudSaveGame());
	}

	IEnumerator IcloudSaveGame()
	{

		DataController data = DataController.saveDatasDictionary[slot_number];

		if (ES2.Exists("saveFile_" + data.id + ".rw"))
		{

			if(JCloudDocument.PollCloudDocumentAvailability())
			{
		        byte[] bytes = ES2.LoadRaw("saveFile_" + data.id + ".rw");
		        JCloudDocumentOperation operation = JCloudDocument.FileWriteAllBytes("saveSlot" + slot_number, bytes);

				CloudNotify.Instance.SendNotify(ScriptLocalization.Get("CloudLocalize/Saving"));

		        while (!operation.finished)
		        {
		            Debug.Log("Opening text file (" + (operation.progress) + "%)");
		            yield return null;
		        }

		        if (operation.error != null)
		        {
					CloudNotify.Instance.SendNotify(ScriptLocalization.Get("CloudLocalize/Failed"));
					Go.Wait(this, 1, obj => {
						CloudNotify.Instance.KillNotify();
					});
		            yield break;
		        }
				CloudNotify.Instance.SendNotify(ScriptLocalization.Get("CloudLocalize/Saved"));
				Go.Wait(this, 1, obj => {
						CloudNotify.Instance.KillNotify();
					});
			}

		}
	}


	 
	IEnumerator IcloudLoadGame()
	{

		if (!JCloudDocument.PollCloudDocumentAvailability())
			yield break;

        JCloudDocumentOperation operation = JCloudDocument.FileReadAllBytes("saveSlot" + slot_number);
		CloudNotify.Instance.SendNotify(ScriptLocalization.Get("CloudLocalize/Loading"));


        while (!operation.finished)
        {
            Debug.Log("Opening text file (" + (operation.progress) + "%)");
            yield return null;
        }

        if (operation.error != null)
        {
			CloudNotify.Instance.SendNotify(ScriptLocalization.Get("CloudLocalize/Failed"));
			Go.Wait(this, 1, obj => {
						CloudNotify.Instance.KillNotify();
					});
			
        	yield break;
        }

        byte[] textBytes = operation.result as byte[];

        if (textBytes != null)
        {
            ES2.SaveRaw(textBytes, "saveFile_" + slot_number + ".rw");
            DataController.saveDatasDictionary[slot_number] = new DataController(slot_number).CreateData();
            DataController.saveDatasDictionary[slot_number].LoadGame();
            slotStatus = GameSaveSlot.SLOTSTATUS.filled;
            RenderSlot();
        }

		CloudNotify.Instance.SendNotify(ScriptLocalization.Get("CloudLocalize/Loaded"));
		Go.Wait(this, 1, obj => {
			CloudNotify.Instance.KillNotify();
		});

    }

	void LoadiCloudHandler()
	{
		StartCoroutine(IcloudLoadGame());
	}

	public void ConfirmEraseSlot()
	{
		if (ES2.Exists("saveFileTemp_" + slot_number + ".rw"))
		{
			ES2.Delete("saveFileTemp_" + slot_number + ".rw");
		}

		ES2.Delete("saveFile_" + slot_number + ".rw");
		DataController.saveDatasDictionary.Remove(slot_number);
		slotStatus = GameSaveSlot.SLOTSTATUS.empty;
		RenderSlot();
		DataController.CurrentData = null;


	}

	public void CancelEraseSlot()
	{
		slotStatus = GameSaveSlot.SLOTSTATUS.filled;
		RenderSlot();
		
	}


    public void InitializeSlot()
    {
       

        if (ES2.Exists("saveFile_" + slot_number + ".rw"))
        {
            slotStatus = GameSaveSlot.SLOTSTATUS.filled;
            DataController.saveDatasDictionary[slot_number] = new DataController(slot_number);
        }
        else
        {
            slotStatus = SLOTSTATUS.empty;
        }
        RenderSlot();
    }

	void RawRenderSlot()
	{
		selfSprite.SetSprite("gui3_shadowed");
		objs_currentState = objs_slotStates[1];

		button_icloud.transform.position = new Vector3(-205, button_icloud.transform.position.y, button_icloud.transform.position.z);
		button_erase.transform.position = new Vector3(225, button_icloud.transform.position.y, button_icloud.transform.position.z);



		activeGameTextMeshes[1].text = DataController.saveDatasDictionary[slot_number].gameStatistics.data.collected_stars + " / 18";
		activeGameTextMeshes[2].text = DataController.saveDatasDictionary[slot_number].gameStatistics.data.collected_greedyDoors + " / 9";

		foreach (GameObject obj in objs_slotStates)
		{
			obj.SetActive(false);
		}

		objs_currentState.SetActive(true);

		activeGameTextMeshes[0].text = ScriptLocalization.Get("words/words_Slot") + " " + slot_number;

	}

	void ShowCloudButton()
	{
		ButtonSlide(button_icloud, new Vector3(0,0,0));
	}

	

	void RenderSlot()
	{
		if (!gameObject.activeSelf)
			return;

		if (GlobalController.Instance.isPax && obj_star != null) {
			obj_star.SetActive(false);
		}
		slotCollider.enabled = true;

		// if empty or filled
		switch(slotStatus)
		{
			case SLOTSTATUS.empty:
				objs_currentState = objs_slotStates[0];
				selfSprite.SetSprite("bar_long");
				ShowCloudButton();



				ButtonSlide(button_erase, new Vector3(0,0,0));
			break;
			case SLOTSTATUS.filled:
                selfSprite.SetSprite("bar_long");
                objs_currentState = objs_slotStates[1];


				if (button_icloud.btn_renderer != null)
				{
					button_icloud.btn_renderer.ChangeSpriteByName("icloud_save");

				}


				ShowCloudButton();

				ButtonSlide(button_erase, new Vector3(225,0,0));


				GameStatisticsSaveData stats = GameStatics.LoadRawStats(DataController.saveDatasDictionary[slot_number]);
                if (stats == null)
                {
                    activeGameTextMeshes[1].text = "0 / 18";
                }
                else
                {
                    activeGameTextMeshes[1].text = stats.dungeonsFinished + " / 18";

                }


            break;
			case SLOTSTATUS.erasing:
				slotCollider.enabled = false;
				ButtonSlide(button_icloud, new Vector3(0,0,0));
				ButtonSlide(button_erase, new Vector3(0,0,0));

				selfSprite.SetSprite("bar_long");
				objs_currentState = objs_slotStates[2];
			break;
		}
		if(!GlobalController.Instance.isBetaKeys){
					
			foreach (GameObject obj in objs_slotStates)
			{
				obj.SetActive(false);
			}

			objs_currentState.SetActive(true);

			activeGameTextMeshes[0].text = ScriptLocalization.Get("words/words_Slot") + " " + slot_number;
		}
	}

	void ButtonSlide(Button_listener button, Vector3 pos)
	{
		if (GlobalController.Instance.isPax) {
			return;
		}
		GoTweenConfig config = new GoTweenConfig();

		config.setEaseType(GoEaseType.SineOut).position (new Vector3(pos.x, button.transform.position.y, button.transform.position.z)).setIsTo();

		GoTween tween = new GoTween(button.transform,.3f, config);  

		tween.autoRemoveOnComplete = true;
		Go.addTween(tween);

	}




	void OnEnable()
	{
		GlobalController.Instance.GlobalLangEvent += UpdateLocs;
	}

	void OnDisable()
	{
		if (GlobalController.Instance != null)
		{
			GlobalController.Instance.GlobalLangEvent -= UpdateLocs;

		}
	}

	void UpdateLocs()
	{
		
		if (GlobalController.Instance.isPax) {
			return;
		}

		activeGameTextMeshes[0].text =ScriptLocalization.Get("words/words_Slot") + " " + slot_number;
	}

	enum SLOTSTATUS
	{
		empty = 0, 
		filled = 1,
		erasing = 2
	}
}
