/*
 * Runs the end-of-run results screen and then records how the run ended. INI runs when the menu
 * opens. It turns leftover item-menu stacks into the spoils list and schedules everything else
 * with Go.Wait. GetStatistics, at 0.25 s, reveals the stat rows 0.6 s apart. RenderItems then
 * spawns one spoil icon every 0.2 s, and each icon sells its item, adding to stats_coinsEarned and
 * to the hero's gold. A lost endless run later cuts the hero's gold, and the continue button
 * appears at endTime. The "gameover_proceed" message calls Proceed, which writes progress, saves
 * and leaves the screen.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System;
using PathologicalGames;
using DG.Tweening;
using I2.Loc;
using System.Runtime.CompilerServices;

public class Menu_GameOver : Menu_base
{
	/// <summary>
	/// Set in OnEnable and cleared in OnDisable, so it is non-null only while this screen is
	/// enabled.
	/// </summary>
	public static Menu_GameOver Instance;

	/// <summary>
	/// Spoil icons in spawn order; RenderSpoils places them by their index here.
	/// </summary>
	List<Transform> spoils = new List<Transform>();
	/// <summary>
	/// Picks the win path (win sound, finished-dungeon bookkeeping) over the loss path (skull
	/// dialog, killer row, endless gold cut).
	/// </summary>
	[SerializeField] bool gameWin = false;
	[SerializeField] Transform parentSpoils;

	[SerializeField] List<tk2dBaseSprite> starS;
	[SerializeField] List<tk2dBaseSprite> sprFlashes;
	[SerializeField] List<GameObject> obj_stats;
	/// <summary>
	/// Indexed by row, as are obj_stats, tMesh_names and sprFlashes: 0 floors cleared, 1 monsters
	/// killed, 2 coins, 3 steps, 4 what killed the hero.
	/// </summary>
	[SerializeField] List<tk2dTextMesh> tMesh_vals;
	[SerializeField] List<tk2dTextMesh> tMesh_names;
	[SerializeField] tk2dTextMesh tMesh_dLeib;

	[SerializeField] GameObject obj_button;

	[SerializeField] GameObject obj_skull;
	[SerializeField] Animator animSkull;

	[SerializeField] GameObject obj_txtNoSpoils;

	[SerializeField] Transform obj_photo;
	[SerializeField] Renderer pic_photo;

	/// <summary>
	/// Seconds after INI at which the continue button appears; INI adds 0.2 s per spoil to this 2.5
	/// s base.
	/// </summary>
	float endTime = 2.5f;

	int dungeonID;

	[SerializeField] tk2dTextMesh profitMesh;

	/// <summary>
	/// Picture set by OnImage and sent along with the text in socialShare_btn.
	/// </summary>
	Texture2D PhotoTexture;

	#region Spoils
	/// <summary>
	/// Called once per spoil by the RenderItems timers. It takes an icon from the Objects pool,
	/// sells the item, pops the icon from zero scale up to 0.75, and then re-lays out every icon.
	/// </summary>
	void SpawnItem(ItemData item)
	{
		Transform newItem = PoolManager.Pools ["Objects"].Spawn ("icon_item", new Vector3(0f, 0f, 0f), Quaternion.identity);
		newItem.localScale = new Vector3 (1f, 1f, 1f);
		tk2dSprite newSprite = newItem.GetComponent<tk2dSprite> ();

		SellItemForGold (item);

		newSprite.SetSprite (item.picID);

		newItem.parent = parentSpoils;

		newSprite.scale = new Vector3 (0f, 0f, 0f);
		Go.to (newSprite, 0.2f, new GoTweenConfig().vector3Prop("scale", new Vector3(0.75f, 0.75f, 0.75f)).setEaseType(GoEaseType.BackOut));

		spoils.Add (newItem);
		RenderSpoils ();
	}


	/// <summary>
	/// Each sale raises both the coin row (label 2) and the hero's gold by sell_value. The label
	/// jumps 0.5 larger and eases back to scale 1, with a gold spark spawned at 10 units lower z.
	/// </summary>
	public void SellItemForGold(ItemData item)
	{
		tk2dTextMesh val2 = tMesh_vals [2];

		GameController.Instance.stats_coinsEarned += item.sell_value;
		val2.text = GameController.Instance.stats_coinsEarned.ToString ();
		SoundManager.PlaySFX ("ccs1", false, 0f, float.MaxValue, float.MaxValue, new Vector3(), null, SoundDuckingSetting.DoNotDuck, 0f, 1f);
		val2.transform.localScale += new Vector3 (0.5f, 0.5f, 0.5f);
		Go.to(val2.transform, 0.2f, new GoTweenConfig().scale(1f).setEaseType(GoEaseType.CircOut));
		PoolManager.Pools ["pool_fx"].Spawn("eff_sparkGold", val2.transform.position - new Vector3(0f, 0f, 10f), Quaternion.identity);

		(ObjectHero.Instance as ObjectHero).Gold_VALUE += item.sell_value;
	}

	/// <summary>
	/// Centres the icons in a row. Spacing is 24, or 12 once there are more than 10 spoil IDs, and
	/// the row starts at -dist*count/2 + dist - 4. For three icons at 24 this gives x = -16, 8 and
	/// 32, and each later icon gets a z one lower. A lone icon goes to the origin instead.
	/// </summary>
	void RenderSpoils()
	{
		float dist = 24f;

		if (GameController.Instance.spoilItemsID.Count > 10) {
			dist = 12f;
		}

		float posToGo = dist * spoils.Count * 0.5f * (-1f) + dist - 4f;

		for (int i = 0; i < spoils.Count; i++) {
			spoils [i].localPosition = new Vector3 (posToGo + i * dist, 0f, -1 * i);
		}

		if (spoils.Count == 1) {
			spoils [0].localPosition = new Vector3 (0f, 0f, 0f);
		}
	}

	/// <summary>
	/// Pops the photo in from zero scale and shows GlobalController's game-over picture on the gui
	/// sorting layer at order 30. The INI timer at endTime hides it again.
	/// </summary>
	void OnImage()
	{
		obj_photo.localScale = new Vector3 (0f, 0f, 0f);
		obj_photo.gameObject.SetActive (true);

		Go.to (obj_photo, 0.2f, new GoTweenConfig().scale(new Vector3(1f, 1f, 1f)).setEaseType(GoEaseType.BackOut));

		PhotoTexture = AdvanceSingleton<GlobalController>.Instance.GameOverPic;
		pic_photo.material.mainTexture = PhotoTexture;
		pic_photo.renderer.sortingLayerName = "gui";
		pic_photo.renderer.sortingOrder = 30;
	}

	#endregion Spoils
	#region Base
	protected override void INI (Hashtable h)
	{
		AdvanceSingleton<GlobalController>.Instance.MenuHash.Clear ();

		if (obj_photo != null) {
			obj_photo.gameObject.SetActive (false);
		}

		// Every stat row starts hidden; RenderScore and RenderText reveal them one at a time.
		for (int i = 0; i < obj_stats.Count; i++) {
			obj_stats [i].SetActive (false);
		}

		obj_button.SetActive (false);

		// Each item-menu button with an item and a positive amount adds that many fresh copies
		// from ReturnNewItem. A stack of 3 gives 3 spoils, each sold on its own.
		for (int j = 0; j < ControllerItemsMenu.Instance.list_btnItems.Count; j++) {
			if (ControllerItemsMenu.Instance.list_btnItems [j].item != null && ControllerItemsMenu.Instance.list_btnItems [j].amount > 0) {
				int amount = ControllerItemsMenu.Instance.list_btnItems [j].amount;
				for (int k = 0; k < amount; k++) {
					GameController.Instance.spoilItemsID.Add (AdvanceSingleton<GlobalController>.Instance.ReturnNewItem (ControllerItemsMenu.Instance.list_btnItems [j].item.id));
				}
			}
		}

		if (GameController.Instance.spoilItemsID.Count == 0) {
			obj_txtNoSpoils.SetActive (true);
		} else {
			obj_txtNoSpoils.SetActive (false);
		}

		// The extra 0.2 s per spoil holds the button back until the sales end: 5 spoils give 2.5 +
		// 1.0 = 3.5 s. For an endless loss with no spoils, the check below raises this to 0.25 +
		// 3.2 + 0.1 = 3.55 s.
		endTime += GameController.Instance.spoilItemsID.Count * 0.2f;
		// The button also waits for the endless gold deduction, which GetStatistics runs after the last sale.
		if (!gameWin && GameController.Instance.GameModeType == GameController.GAMEMODETYPE.endless)
			endTime = Mathf.Max (endTime, 0.25f + EndlessDeductionTime () + 0.1f);

		obj_skull.SetActive (true);

		// Only a loss makes the skull speak, 3 s in; a win plays the win sound at once.
		if (!gameWin) {
			Go.Wait (this, 3f, delegate(AbstractGoTween _obj) {
				showSkullDialog ();
			});
		} else {
			SoundManager.PlaySFX ("level_win", false, 0f, 1f, float.MaxValue, new Vector3(), null, SoundDuckingSetting.OnlyDuckMusic, 0.5f, 1f);
		}

		tMesh_dLeib.gameObject.SetActive (true);
		// Keeps only the part of the localized dungeon name before the first '#'.
		tMesh_dLeib.text = ScriptLocalization.Get("dungeons/" + DataController.CurrentData.currentDungeonData.nameID).Split ('#')[0];

		if (AdvanceSingleton<GlobalController>.Instance.isBetaKeys) {
			tMesh_dLeib.text = "The Twitch Dungeon of Doom";
		}

		// maxChars is raised to the text length so the whole title is drawn.
		tMesh_dLeib.maxChars = tMesh_dLeib.text.Length;

		// The stats start 0.25 s in; every GetStatistics delay counts from this point.
		Go.Wait (this, 0.25f, delegate(AbstractGoTween _obj) {
			GetStatistics ();	
		});

		// The bounce uses the same endTime delay, so it plays just as the button is activated.
		Go.to (obj_button.transform, 0.2f, new GoTweenConfig().scale(1.1f).setEaseType(GoEaseType.BounceOut).setIterations(2, GoLoopType.PingPong).setDelay(endTime));
		Go.Wait (this, endTime, delegate(AbstractGoTween _obj) {
			obj_button.SetActive (true);
			obj_photo.gameObject.SetActive(false);
		});

		Go.Wait (this, 0.2f, delegate(AbstractGoTween _obj) {
			animSkull.SetTrigger("show");
		});
	}

	/// <summary>
	/// Item i is scheduled at i*0.2 + 0.1 s. GetStatistics starts this at 2.4 s, so items land at
	/// 2.5, 2.7, 2.9 s and so on. A null entry is skipped but keeps its slot, and item is declared
	/// inside the loop so each delegate holds its own.
	/// </summary>
	void RenderItems()
	{
		for (int i = 0; i < GameController.Instance.spoilItemsID.Count; i++) {
			float dist = i * 0.2f + 0.1f;

			ItemData item = GameController.Instance.spoilItemsID [i];

			if (item != null) {
				Go.Wait (this, dist, delegate(AbstractGoTween _obj) {
					SpawnItem (item);
				});
			}

		}
	}

	/// <summary>
	/// Picks one of 18 localized loss lines through GlobalController.ReturnVal and replaces "[val]"
	/// with the dungeon's death count. The line is shown in a DialogBlob placed 450 units above
	/// this menu and closed by a click. The integer Random.Range excludes its upper bound, so the
	/// skull sound index is 0 to 2.
	/// </summary>
	void showSkullDialog()
	{
		List<string> textesToShow = new List<string>();

		for (int i = 0; i < 18; i++) {
			textesToShow.Add(ScriptLocalization.Get("gameover/lost_" + i));
		}

		int val = GlobalController.ReturnVal (textesToShow.Count);
		string textGot = textesToShow [val];
		string newText = textGot.Replace ("[val]", DataController.CurrentData.currentDungeonData.amount_deaths.ToString ());

		GameObject dialogBlob = Instantiate(Resources.Load("DialogBlob"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
		Vector2[] val2Arr = new Vector2[]{
			new Vector2(360f, 160f)
		};
		dialogBlob.GetComponent<BlobController>().INI(new string[]{ newText }, val2Arr, transform.position + new Vector3(-10f, 450f, 0f), BLOBPOINTER.down, 50, "gui");
		dialogBlob.GetComponent<BlobController>().EndByClick();

		animSkull.SetTrigger ("speak");

		string[] sndKeys = new string[] {"skull_lose_01", "skull_lose_02", "skull_lose_03"};
		SoundManager.PlaySFX (sndKeys[UnityEngine.Random.Range(0, sndKeys.Length)], false, 0f, float.MaxValue, float.MaxValue, new Vector3(), null, SoundDuckingSetting.OnlyDuckMusic, 0.5f, 1f);
	}

	/// <summary>
	/// RenderScore's tween drives this value by name through intProp, so it must stay a property
	/// with this name. All rows share it, which works because the rows start 0.6 s apart and each
	/// count lasts 0.5 s.
	/// </summary>
	public int ietiratorValue {
		get {
			return _ietiratorValue;
		}
		set {
			_ietiratorValue = value;
		}
	}

	private int _ietiratorValue = 0;

	/// <summary>
	/// Seconds from GetStatistics to the endless gold deduction: 3.2 s, or just after the last
	/// spoil sale (the sales start at 2.4 s, 0.2 s apart) when there are more spoils.
	/// </summary>
	float EndlessDeductionTime()
	{
		return Mathf.Max (3.2f, 2.5f + GameController.Instance.spoilItemsID.Count * 0.2f);
	}

	/// <summary>
	/// Reveals rows 0 to 3 at 0.1, 0.7, 1.3 and 1.9 s and starts the spoils at 2.4 s. On a loss it
	/// also shows the killer row at 3.2 s and, in endless mode, cuts the gold.
	/// </summary>
	public void GetStatistics()
	{
		// The floor used in the share text is one past the number of floors cleared.
		floor = GameController.Instance.stats_floorCleared + 1;

		Go.Wait (this, 0.1f, delegate(AbstractGoTween _obj) {
			RenderScore (GameController.Instance.stats_floorCleared, 0);	
		});

		Go.Wait (this, 0.7f, delegate(AbstractGoTween _obj) {
			RenderScore (GameController.Instance.stats_monstersKilled, 1);	
		});

		Go.Wait (this, 1.3f, delegate(AbstractGoTween _obj) {
			// The coin row counts from extraCoinsFromSelling up to the coins earned at 1.3 s. The
			// later sales then update the label directly.
			RenderScore (GameController.Instance.stats_coinsEarned, 2, extraCoinsFromSelling);	
		});

		Go.Wait (this, 1.9f, delegate(AbstractGoTween _obj) {
			RenderScore (GameController.Instance.stats_steps, 3);	
		});

		Go.Wait (this, 2.4f, delegate(AbstractGoTween _obj) {
			RenderItems();	
		});

		if (!gameWin) {
			string killedBy = GameController.Instance.stats_killedBy;
			string finalText = string.Empty;

			// Two killedBy keys have their own gameover strings. Any other value is read as an
			// enemy ID, and its localized name is cut at the first '#'.
			if (killedBy == "killedbyNone") {
				finalText = ScriptLocalization.Get ("gameover/killedbyNone");
			} else if (killedBy == "Starvation") {
				finalText = ScriptLocalization.Get ("gameover/Starvation");
			} else {
				finalText = ScriptLocalization.Get ("enemies/" + killedBy).Split ('#')[0];
			}

			Go.Wait (this, 3.2f, delegate(AbstractGoTween _obj) {
				RenderText (finalText, 4);	
			});

			Go.Wait (this, EndlessDeductionTime (), delegate(AbstractGoTween _objTRender) {
				if (GameController.Instance.GameModeType == GameController.GAMEMODETYPE.endless) {
					if (profitMesh != null && !AdvanceSingleton<GlobalController>.Instance.isPax) {
						profitMesh.gameObject.SetActive (true);
					}

					// Both amounts round up: 95 coins leave 10 on the label and take 86 from the
					// hero's gold, which is then clamped to 0..9999999. With isPax set, the gold
					// and the label stay as they are.
					valGoldEndless = Mathf.CeilToInt (GameController.Instance.stats_coinsEarned * 0.1f);
					int valGoldEndlessDelta = Mathf.CeilToInt (GameController.Instance.stats_coinsEarned * 0.9f);

					if (!AdvanceSingleton<GlobalController>.Instance.isPax) {
						(ObjectHero.Instance as ObjectHero).Gold_VALUE -= valGoldEndlessDelta;
						(ObjectHero.Instance as ObjectHero).Gold_VALUE = Mathf.Clamp ((ObjectHero.Instance as ObjectHero).Gold_VALUE, 0, 9999999);
	
						tMesh_vals [2].text = valGoldEndless.ToString ();
					}
				}
			});
		}
	}

	public int extraCoinsFromSelling;
	public int floor;

	int valGoldEndless = 0;

	/// <summary>
	/// The value starts 80 units right and makes a 0.2 s snapped relative move of -120, while the
	/// name starts 40 units left. Both fade to opaque black, the value counts from defaultValue to
	/// amount over 0.5 s, and the flash sprite pulses to half alpha twice after 0.2 s.
	/// </summary>
	void RenderScore(int amount, int id, int defaultValue = 0)
	{
		ietiratorValue = defaultValue;

		obj_stats [id].gameObject.SetActive (true);

		tk2dTextMesh statVal = tMesh_vals [id];
		statVal.transform.position += new Vector3 (80f, 0f, 0f);
		tk2dTextMesh statName = tMesh_names [id];

		Vector3 statNameOriginalPos = statName.transform.position;
		statName.transform.position -= new Vector3 (40f, 0f, 0f);

		statName.color = new Color (statName.color.r, statName.color.g, statName.color.b, 0f);
		statVal.color = new Color (statVal.color.r, statVal.color.g, statVal.color.b, 0f);

		Go.to (statVal, 0.5f, new GoTweenConfig ().colorProp ("color", new Color (0f, 0f, 0f, 1f)).setEaseType (GoEaseType.BackOut));
		statVal.transform.DOLocalMoveX (-120f, 0.2f, true).SetRelative(true);

		Go.to (statName, 0.5f, new GoTweenConfig ().colorProp ("color", new Color (0f, 0f, 0f, 1f)).setEaseType (GoEaseType.BackOut));

		Go.to (this, 0.5f, new GoTweenConfig ().intProp ("ietiratorValue", amount).setEaseType (GoEaseType.Linear).onUpdate ((AbstractGoTween _obj) => {
			statVal.text = ietiratorValue.ToString ();
		}));

		Go.to (sprFlashes [id], 0.15f, new GoTweenConfig ().colorProp ("color", new Color (0f, 0f, 0f, 0.5f)).setEaseType (GoEaseType.CircOut).setIterations(2, GoLoopType.PingPong).setDelay(0.2f));
	}

	/// <summary>
	/// Same reveal as RenderScore, but the text is set at once with no count-up; GetStatistics uses
	/// it for the killer row 4.
	/// </summary>
	void RenderText(string textID, int id)
	{
		obj_stats [id].gameObject.SetActive (true);

		tk2dTextMesh statVal = tMesh_vals [id];
		statVal.transform.position += new Vector3 (80f, 0f, 0f);
		statVal.text = textID;
		tk2dTextMesh statName = tMesh_names [id];

		Vector3 statNameOriginalPos = statName.transform.position;
		statName.transform.position -= new Vector3 (40f, 0f, 0f);

		statName.color = new Color (statName.color.r, statName.color.g, statName.color.b, 0f);
		statVal.color = new Color (statVal.color.r, statVal.color.g, statVal.color.b, 0f);

		Go.to (statVal, 0.5f, new GoTweenConfig ().colorProp ("color", new Color (0f, 0f, 0f, 1f)).setEaseType (GoEaseType.BackOut));
		statVal.transform.DOLocalMoveX (-120f, 0.2f, true).SetRelative(true);

		Go.to (statName, 0.5f, new GoTweenConfig ().colorProp ("color", new Color (0f, 0f, 0f, 1f)).setEaseType (GoEaseType.BackOut));

		Go.to (sprFlashes [id], 0.15f, new GoTweenConfig ().colorProp ("color", new Color (0f, 0f, 0f, 0.5f)).setEaseType (GoEaseType.CircOut).setIterations(2, GoLoopType.PingPong).setDelay(0.2f));
	}
	#endregion Base

	/// <summary>
	/// Hooks the proceed and share messages and the iOS share-result events; OnDisable removes the
	/// same set. The profit label starts hidden until an endless loss shows it.
	/// </summary>
	protected override void OnEnable()
	{
		Messenger.AddListener ("gameover_proceed", Proceed);
		Messenger.AddListener ("socialShare_btn", socialShare_btn);

		if (profitMesh != null) {
			profitMesh.gameObject.SetActive (false);
		}

		base.OnEnable ();
		Instance = this;

		IOSSocialManager.OnInstagramPostResult += PostCompleteInsta;  
		IOSSocialManager.OnTwitterPostResult += PostCompleteTwitter;
		IOSSocialManager.OnFacebookPostResult += PostCompleteFacebook;
		IOSSocialManager.OnMailResult += PostCompleteMail;
	}

	protected override void OnDisable()
	{
		Messenger.RemoveListener ("gameover_proceed", Proceed);
		Messenger.RemoveListener ("socialShare_btn", socialShare_btn);

		base.OnDisable ();
		Instance = null;

		IOSSocialManager.OnInstagramPostResult -= PostCompleteInsta;  
		IOSSocialManager.OnTwitterPostResult -= PostCompleteTwitter;
		IOSSocialManager.OnFacebookPostResult -= PostCompleteFacebook;
		IOSSocialManager.OnMailResult -= PostCompleteMail;
	}
	#region Social
	void socialShare_btn()
	{
		string[] textParts = ScriptLocalization.Get ("descr/desc_mediaNames").Split ('#');
		string textToInsert = textParts[UnityEngine.Random.Range(0, textParts.Length)];
		string textIDToUse = ScriptLocalization.Get ("descr/desc_mediaSend");
		string newText = textIDToUse.ReturnStringIds (new Dictionary<string, string>() {
			{"@val0", tMesh_vals[4].text},
			{"@val1", floor.ToString ()},
			{"@val2", textToInsert}
		});

		ISN_Singleton<IOSSocialManager>.Instance.ShareMedia(newText, PhotoTexture);
	}

	/// <summary>
	/// Each result handler only reports success or failure in a native popup; the Instagram one
	/// also shows the error code.
	/// </summary>
	void PostCompleteFacebook(ISN_Result res) {
		if(res.IsSucceeded) {
			IOSNativePopUpManager.showMessage("Dungeon progress","Post Success!");
		} else {
			IOSNativePopUpManager.showMessage("Dungeon progress","Post Failed :(");
		}
	}

	void PostCompleteTwitter(ISN_Result res) {
		if(res.IsSucceeded) {
			IOSNativePopUpManager.showMessage("Dungeon progress","Post Success!");
		} else {
			IOSNativePopUpManager.showMessage("Dungeon progress","Post Failed :(");
		}
	}

	void PostCompleteInsta(ISN_Result result) {
		if(result.IsSucceeded) {
			IOSNativePopUpManager.showMessage("Dungeon progress","Post Success!");
		} else {
			IOSNativePopUpManager.showMessage("Dungeon progress","Post Failed :( Errod code: " + result.Error.Code);
		}
	}

	void PostCompleteMail(ISN_Result result) {
		if(result.IsSucceeded) {
			IOSNativePopUpManager.showMessage("Dungeon progress","Mail Sent");
		} else {
			IOSNativePopUpManager.showMessage("Dungeon progress","Mail Failed :(");
		}
	}
	#endregion Social
	/// <summary>
	/// Clears blessings, adds the run's kills to the dungeon total, and stores the current floor
	/// both as this hero class's death level and as floorsUnlimited. It then saves and fires
	/// GameEndEvent before the win or loss updates and DungeonData.Save.
	/// </summary>
	void Proceed()
	{
		DataController.CurrentData.current_hero.blessingsGot = 0;
		DataController.CurrentData.current_hero.ATBLESSING.Clear ();
		DataController.CurrentData.current_hero.HPBLESSING.Clear ();

		DataController.CurrentData.currentDungeonData.amount_monstersKilled += GameController.Instance.stats_monstersKilled;
		// heroID must match a HEROCLASS name, because Enum.Parse throws otherwise.
		DataController.CurrentData.currentDungeonData.heroesProgressDieLevel [(HEROCLASS)Enum.Parse (typeof(HEROCLASS), DataController.CurrentData.current_hero.heroID)] = GameController.Instance.dungeonLevel.currentFloor;
		DataController.CurrentData.currentDungeonData.floorsUnlimited = GameController.Instance.dungeonLevel.currentFloor;

		// Save the progress of the game
		GameStatics.Save ();

		GameController.Instance.GameEndEvent.Invoke ();

		if (gameWin) {
			// dungeonsFinished grows only the first time this dungeon is finished.
			if (!DataController.CurrentData.currentDungeonData.isFinished) {
				DataController.CurrentData.gameStatistics.data.dungeonsFinished++;
			}

			DataController.CurrentData.currentDungeonData.isFinished = true;
			DataController.CurrentData.currentDungeonData.heroesProgress [(HEROCLASS)Enum.Parse (typeof(HEROCLASS), DataController.CurrentData.current_hero.heroID)] = true;

			if (!AdvanceSingleton<GlobalController>.Instance.isPax) {
				GameController.Instance.GameEndWinEvent.Invoke ();
			}
		} else {
			// Outside tavern and boss modes, the floor below the current one is added to this
			// class's FloorDieProgress. The Contains check keeps that entry from being added
			// twice.
			if (GameController.Instance.gameMode != GAMEMODE.tavern && GameController.Instance.gameMode != GAMEMODE.bossLevel &&
			   !DataController.CurrentData.currentDungeonData.FloorDieProgress [(HEROCLASS)Enum.Parse (typeof(HEROCLASS), DataController.CurrentData.current_hero.heroID)].Contains (GameController.Instance.dungeonLevel.currentFloor - 1))
				DataController.CurrentData.currentDungeonData.FloorDieProgress [(HEROCLASS)Enum.Parse (typeof(HEROCLASS), DataController.CurrentData.current_hero.heroID)].Add (GameController.Instance.dungeonLevel.currentFloor - 1);

			if (!AdvanceSingleton<GlobalController>.Instance.isPax) {
				GameController.Instance.GameEndLostEvent.Invoke ();
			}
		}

		DungeonData.Save ();
		AdvanceSingleton<GlobalController>.Instance.LevelSaveController.KillGameProgress ();

		// isPax fades the camera to black and then loads mainMenu; otherwise Exit closes the menu.
		if (AdvanceSingleton<GlobalController>.Instance.isPax) {
			Messenger.Broadcast<Action> ("CameraBlackFade", delegate {
				Application.LoadLevel("mainMenu");
			});
		} else {
			Exit ();
		}
	}

	/// <summary>
	/// Adds the amount on the first button holding IronIngot to the saved ingot count. With no such
	/// button, Find returns null and nothing changes.
	/// </summary>
	void CalculateProfits()
	{
		ButtonGameItem button = (ControllerItemsMenu.Instance.list_btnItems.Find((ButtonGameItem obj) => {
			return obj.item != null && obj.item.id == "IronIngot";
		}) as ButtonGameItem);

		if (button != null) {
			DataController.CurrentData.gameStatistics.data.ignots += button.amount;
		}
	}
}
