/*
 * Runs a scripted tutorial as a chain of callbacks. A ghost guide appears and speaks through
 * dialog blobs. Each step subscribes the next handler to a block, item, button, menu or game
 * event, and most handlers unsubscribe themselves when they fire, so each runs once. The steps
 * share the ghost, the current pointer arrow, a press counter and a box collider that is switched
 * on and off along the way. Many steps index Block.fieldBlocks by fixed coordinates, so the field
 * must have blocks at those cells. The chain ends in ActivatePortal, which clears the tutorial
 * flag and saves.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Collections;

/// <summary>
/// Only Start runs by itself; every later step is reached through a subscription made by an earlier
/// one.
/// </summary>
public class TutorialController : MonoBehaviour {

	[SerializeField]
	private GameObject prafab_ghost;
	[SerializeField]
	private BoxCollider boxCollider;

	/// <summary>
	/// Every dialog blob is placed relative to this ghost's position, so it must exist, which
	/// happens six seconds into Start, before any dialog step runs.
	/// </summary>
	private GameObject obj_ghost;
	/// <summary>
	/// Each new arrow overwrites this reference. firstBlockedClicked destroys whichever arrow it
	/// points to at that moment.
	/// </summary>
	private Transform tr_arrow;
	/// <summary>
	/// The coroutine waits until this reaches 2. Each click on either hooked button adds one, so
	/// two clicks on the same button also satisfy the wait.
	/// </summary>
	private int buttons_pressed = 0;

	/// <summary>
	/// OnEnable runs before Start, so the collider is already off during the opening delay.
	/// </summary>
	private void OnEnable(){
		boxCollider.enabled = false;
	}

	/// <summary>
	/// Hides the spell area, waits six seconds, then spawns the ghost off to the right at x 600.
	/// </summary>
	private IEnumerator Start () {
		HeroGui.use.obj_spellsArea.SetActive(false);
		yield return new WaitForSeconds(6);
		obj_ghost = Instantiate(prafab_ghost, new Vector3( 600, -160,-1), Quaternion.identity) as GameObject;
		obj_ghost.GetComponent<HeroPieces>().Unfade();
		// The true flag makes the offset relative, so the ghost slides 340 units left, from x 600
		// to x 260, over one second.
		Go.to(obj_ghost.transform, 1,new GoTweenConfig().vector3Prop("localPosition",new Vector3(-340,0,0),true).setEaseType(GoEaseType.ExpoOut));
		// With -1 iterations and ping-pong looping, child 0 bobs 10 units up and back with no end,
		// giving a hover.
		Go.to(obj_ghost.transform.GetChild(0), 1, new GoTweenConfig().vector3Prop("localPosition",new Vector3(0,10,0),true).setEaseType(GoEaseType.SineInOut).setIterations(-1, GoLoopType.PingPong));

		// Waits out the one-second slide so the blob is anchored at the ghost's final spot.
		yield return new WaitForSeconds(1);

		List<string> replics = new List<string>();
		replics.Add(I2.Loc.ScriptLocalization.Get("tutorial/ghost_00"));
		replics.Add(I2.Loc.ScriptLocalization.Get("tutorial/ghost_01"));
		replics.Add(I2.Loc.ScriptLocalization.Get("tutorial/ghost_02"));
		replics.Add(I2.Loc.ScriptLocalization.Get("tutorial/ghost_03"));	
		GameObject blob = Instantiate(Resources.Load("DialogBlob"), new Vector3(0,0,0), Quaternion.identity) as GameObject;
		// One box size per line of text, in the same order as the strings passed to INI.
		Vector2[] dims = {new Vector2(215,70),new Vector2(365,75),new Vector2(365,165),new Vector2(365,165)};
		// Subtracting (140,-100,0) puts the blob anchor 140 units left of and 100 units above the
		// ghost; every later dialog reuses this offset.
		blob.GetComponent<BlobController>().INI(new string[] {replics[0],replics[1],replics[2],replics[3]},dims, obj_ghost.transform.position - new Vector3(140,-100,0), BLOBPOINTER.down,0);
		// Once the four lines finish, ProceedTutorial starts the first field step.
		blob.GetComponent<BlobController>().AddEndAction(ProceedTutorial);
		blob.GetComponent<BlobController>().EndByClick();
	}
		
	/// <summary>
	/// Fired by opening block [1,2]. It removes the arrow and then unsubscribes itself, so later
	/// openings do nothing here.
	/// </summary>
	void firstBlockedClicked(){
		Destroy(tr_arrow.gameObject);
		Block block = Block.fieldBlocks[1, 2];
		block.BlockOpenEvent -= firstBlockedClicked;
	}

	/// <summary>
	/// Hooks block [2,2] to start the monster step and block [1,2] to remove the arrow.
	/// </summary>
	void ProceedTutorial(){//tutorial menu ends

		Block.CheckForOpenedBlocks();
		Block block = Block.fieldBlocks [2, 2];
		block.BlockOpenEvent += FirstMonsterTutorial;
		// Removing DiscoverBlocks means opening this block runs the tutorial handler in place of
		// its own DiscoverBlocks.
		block.BlockOpenEvent -= block.DiscoverBlocks;

		GameObject arrow = Instantiate(Resources.Load("obj_arrow"), HeroGui.use.hero_bag.position + new Vector3(-10,130,0), Quaternion.identity) as GameObject;
		tr_arrow = arrow.transform;
		// Killing the new arrow's tweens first means only the bob started below moves it.
		Go.killAllTweensWithTarget(tr_arrow);
		tr_arrow.position = new Vector3(5,block.transform.position.y + 20, tr_arrow.position.z);
		// A rotation of 360 degrees looks the same as no rotation.
		tr_arrow.localEulerAngles = new Vector3(0,0,360);
		// Bobs 50 units up and back every 0.6 seconds until the arrow is destroyed.
		Go.to(tr_arrow, 0.6f, new GoTweenConfig().vector3Prop("localPosition",new Vector3(0,50,0),true).setEaseType(GoEaseType.SineInOut).setIterations(-1, GoLoopType.PingPong));

		block = Block.fieldBlocks [1, 2];
		block.BlockOpenEvent += firstBlockedClicked;

		// Block [3,3] also loses DiscoverBlocks here; Tutorial2End hooks it later.
		block = Block.fieldBlocks [3, 3];
		block.BlockOpenEvent -= block.DiscoverBlocks;
	}

	/// <summary>
	/// Reached 0.75 seconds after LoadSecondLevel. The relative tween subtracts 0.9 from x scale,
	/// turning the ghost before two lines of dialog.
	/// </summary>
	void MeatTutorial(){

		Go.to(obj_ghost.transform, 0.35f, new GoTweenConfig ().vector3Prop ("localScale", new Vector3 (-0.9f, 0.9f, 1f), true).setEaseType (GoEaseType.BackInOut));

		List<string> replics = new List<string>();
		replics.Add(I2.Loc.ScriptLocalization.Get("tutorial/ghost_04"));
		replics.Add(I2.Loc.ScriptLocalization.Get("tutorial/ghost_05"));

		GameObject blob = Instantiate(Resources.Load("DialogBlob"), new Vector3(0,0,0), Quaternion.identity) as GameObject;
		Vector2[] dims = {new Vector2(365,165),new Vector2(365,165)};
		blob.GetComponent<BlobController>().INI(new string[] {replics[0],replics[1]},dims, obj_ghost.transform.position - new Vector3(140,-100,0), BLOBPOINTER.down,0);
		blob.GetComponent<BlobController>().AddEndAction(MeathTutorialEnd);
		blob.GetComponent<BlobController>().EndByClick();
	}

	void MeathTutorialEnd(){
		// This relative offset of (0.9,-0.9,1) cancels the x and y change made in MeatTutorial.
		Go.to(obj_ghost.transform, 0.35f, new GoTweenConfig ().vector3Prop ("localScale", new Vector3 (0.9f, -0.9f, 1f), true).setEaseType (GoEaseType.BackInOut));
		boxCollider.enabled = false;
	}

	/// <summary>
	/// Opens the food tip and passes PickUpMeatEnd in the table under the "endAction" key.
	/// </summary>
	void PickUpMeat(){
		Hashtable ht = new Hashtable();
		Action act = PickUpMeatEnd;
		ht.Add("endAction", act);
		GlobalController.Instance.AddMenu("tip_food", ht);
	}

	void PickUpMeatEnd(){
		Block.CheckForOpenedBlocks();
	}

	/// <summary>
	/// Fired when block [2,2] opens. It removes itself from that event and drops
	/// CheckForOpenedBlocks from the block's click event.
	/// </summary>
	void FirstMonsterTutorial(){//tutorial firstmonster begins
		boxCollider.enabled = true;

		List<string> replics = new List<string>();
		replics.Add(I2.Loc.ScriptLocalization.Get("tutorial/ghost_06"));

		GameObject blob = Instantiate(Resources.Load("DialogBlob"), new Vector3(0,0,0), Quaternion.identity) as GameObject;
		Vector2[] dims = {new Vector2(365,165)};
		blob.GetComponent<BlobController>().INI(new string[] {replics[0]},dims, obj_ghost.transform.position - new Vector3(140,-100,0), BLOBPOINTER.down,0);
		blob.GetComponent<BlobController>().AddEndAction(FirstMonsterTutorialEnd);
		blob.GetComponent<BlobController>().EndByClick();

		Block block = Block.fieldBlocks [2, 2];
		block.BlockOpenEvent -= FirstMonsterTutorial;

		block = Block.fieldBlocks [2, 2];
		block.BlockClickEvent -= Block.CheckForOpenedBlocks;
	}

	/// <summary>
	/// Opens the monster tip, then waits for the next spawned item.
	/// </summary>
	void FirstMonsterTutorialEnd(){//tutorial firstmonster ends
		boxCollider.enabled = false;
		//BigTutorial
		Hashtable ht = new Hashtable();
		Action act = FirstMonsterAfterTutEnd;
		ht.Add("endAction", act);
		GlobalController.Instance.AddMenu("tip_firstMonster", ht);
		GameController.Instance.ItemSpawnedEvent += AddTreasureMap;
	}

	/// <summary>
	/// Passed as the endAction of the tip_firstMonster menu.
	/// </summary>
	void FirstMonsterAfterTutEnd(){
		HeroGui.use.ShowStats();
	}

	/// <summary>
	/// Unsubscribes at once, so only the first spawned item shows the bag and starts LanternDialog
	/// when clicked.
	/// </summary>
	void AddTreasureMap(BlockItemBehaviour b){
		HeroGui.use.ShowBag ();
		GameController.Instance.ItemSpawnedEvent -= AddTreasureMap;
		b.ItemClickEvent += LanternDialog;
	}

	void FirstMonsterDied(ObjectCore c){
	}

	/// <summary>
	/// Runs on a click on that item. It hooks the bag click to OpenBag before showing the line.
	/// </summary>
	void LanternDialog(){//within 2 floor
		ControllerItemsMenu.Instance.ClickBagEvent += OpenBag;
		boxCollider.enabled = true;
		List<string> replics = new List<string>();
		replics.Add(I2.Loc.ScriptLocalization.Get("tutorial/ghost_07"));

		GameObject blob = Instantiate(Resources.Load("DialogBlob"), new Vector3(0,0,0), Quaternion.identity) as GameObject;
		Vector2[] dims = {new Vector2(365,165)};
		blob.GetComponent<BlobController>().INI(new string[] {replics[0]},dims, obj_ghost.transform.position - new Vector3(140,-100,0), BLOBPOINTER.down,0);
		blob.GetComponent<BlobController>().AddEndAction(LanternDialogOver);
		blob.GetComponent<BlobController>().EndByClick();

	}

	/// <summary>
	/// The new arrow starts at zero scale and grows to full size over 0.2 seconds above the bag, 10
	/// units right of it.
	/// </summary>
	void LanternDialogOver(){
		GameObject arrow = Instantiate(Resources.Load("obj_arrow"), HeroGui.use.hero_bag.position + new Vector3(10,130,0), Quaternion.identity) as GameObject;
		tr_arrow = arrow.transform;
		tr_arrow.localScale = new Vector3(0,0,0);
		tr_arrow.scaleTo(0.2f, 1,false);
		Go.to(tr_arrow, 0.6f, new GoTweenConfig().vector3Prop("localPosition",new Vector3(0,20,0),true).setEaseType(GoEaseType.SineInOut).setIterations(-1, GoLoopType.PingPong));
		boxCollider.enabled = false;
	}

	/// <summary>
	/// Hides menu buttons 0 to 2 after 0.1 seconds and unsubscribes itself. It then re-aims the
	/// arrow: full scale, shifted by (60,220), tilted -45 degrees and bobbing diagonally.
	/// </summary>
	void OpenBag(){//this is on event
		Go.Wait (this, 0.1f, obj=>{ControllerItemsMenu.Instance.buttons[0].gameObject.SetActive(false);});
		Go.Wait (this, 0.1f, obj=>{ControllerItemsMenu.Instance.buttons[1].gameObject.SetActive(false);});
		Go.Wait (this, 0.1f, obj=>{ControllerItemsMenu.Instance.buttons[2].gameObject.SetActive(false);});
		ControllerItemsMenu.Instance.ClickBagEvent -= OpenBag;
		Go.killAllTweensWithTarget(tr_arrow);
		tr_arrow.localScale = new Vector3 (1,1,1);
		tr_arrow.position += new Vector3 (60, 220, 0);
		tr_arrow.localEulerAngles = new Vector3(0f, 0f, -45f);
		Go.to(tr_arrow, 0.6f, new GoTweenConfig().vector3Prop("localPosition",new Vector3(-25,-25,0),true).setEaseType(GoEaseType.SineInOut).setIterations(-1, GoLoopType.PingPong));

		// A click on the first item button moves to ShowOnUseButton.
		ControllerItemsMenu.Instance.list_btnItems [0].ClickEvent += ShowOnUseButton;
	}

	/// <summary>
	/// Unhooks itself, hides button 1 after 0.01 seconds and sets the arrow upright at x 180, 245
	/// units lower. It then shows button 2, whose click runs Tutorial02.
	/// </summary>
	void ShowOnUseButton(){
		Go.killAllTweensWithTarget(tr_arrow);
		ControllerItemsMenu.Instance.list_btnItems [0].ClickEvent -= ShowOnUseButton;
		Go.Wait (this, 0.01f, obj=>{ControllerItemsMenu.Instance.buttons[1].gameObject.SetActive(false);});
		tr_arrow.position = new Vector3(180,tr_arrow.position.y - 245, tr_arrow.position.z);
		tr_arrow.localEulerAngles = new Vector3(0f, 0f, 0f);
		Go.to(tr_arrow, 0.6f, new GoTweenConfig().vector3Prop("localPosition",new Vector3(0,50,0),true).setEaseType(GoEaseType.SineInOut).setIterations(-1, GoLoopType.PingPong));
		// After the next item use, LanterUseOver shows button 0 again once.
		ControllerItemsMenu.Instance.UseItemEvent += LanterUseOver;
		ControllerItemsMenu.Instance.buttons [2].gameObject.SetActive (true);
		ControllerItemsMenu.Instance.buttons[2].ClickEvent += Tutorial02;
	}

	void LanterUseOver(){
		ControllerItemsMenu.Instance.UseItemEvent -= LanterUseOver;
		ControllerItemsMenu.Instance.buttons [0].gameObject.SetActive (true);
	}

	void Tutorial02(){
		Go.killAllTweensWithTarget(tr_arrow);
		tr_arrow.gameObject.SetActive (false);
		ControllerItemsMenu.Instance.buttons[2].ClickEvent -= Tutorial02;
		// Invoke looks the method up by its string name, so renaming Tutorial2End silently stops
		// this step.
		Invoke ("Tutorial2End", 1.1f);
	}

	/// <summary>
	/// Shows one line with no end action, then hooks block [3,3]'s opening to ScrollDialog.
	/// </summary>
	void Tutorial2End(){
		List<string> replics = new List<string>();
		replics.Add(I2.Loc.ScriptLocalization.Get("tutorial/ghost_08")); 

		GameObject blob = Instantiate(Resources.Load("DialogBlob"), new Vector3(0,0,0), Quaternion.identity) as GameObject;
		Vector2[] dims = {new Vector2(365,165)};
		blob.GetComponent<BlobController>().INI(new string[] {replics[0]},dims, obj_ghost.transform.position - new Vector3(140,-100,0), BLOBPOINTER.down,0);
		blob.GetComponent<BlobController>().EndByClick();

		Block.CheckForOpenedBlocks();
		Block block = Block.fieldBlocks [3, 3];
		block.BlockOpenEvent += ScrollDialog;
		block.BlockClickEvent -= Block.CheckForOpenedBlocks;
	}
	/// <summary>
	/// Runs once. After this, the death of block [3,3]'s child object refreshes the opened blocks,
	/// the book is shown, and opening block [4,3] leads to KeyDialog.
	/// </summary>
	private void ScrollDialog(){

		Block block = Block.fieldBlocks[3, 3];
		block.BlockOpenEvent -= ScrollDialog;
		block.childObject.ObjDieEvent += Block.CheckForOpenedBlocks;
		List<string> replics = new List<string>();
		replics.Add(I2.Loc.ScriptLocalization.Get("tutorial/ghost_09")); 

		GameObject blob = Instantiate(Resources.Load("DialogBlob"), new Vector3(0,0,0), Quaternion.identity) as GameObject;
		Vector2[] dims = {new Vector2(365,165)};
		blob.GetComponent<BlobController>().INI(new string[] {replics[0]},dims, obj_ghost.transform.position - new Vector3(140,-100,0), BLOBPOINTER.down,0);
		blob.GetComponent<BlobController>().AddEndAction(ScrollDialogEnd);
		blob.GetComponent<BlobController>().EndByClick();

		HeroGui.use.ShowBook ();
		block = Block.fieldBlocks [4, 3];
		block.BlockOpenEvent += KeyDialog;
	}

	/// <summary>
	/// Opens the spell tip without a table and refreshes the opened blocks.
	/// </summary>
	private void ScrollDialogEnd(){
		GlobalController.Instance.AddMenu("tip_spell");
		Block.CheckForOpenedBlocks();
	}

	/// <summary>
	/// Shows one line and then unhooks itself from block [4,3] so it runs once.
	/// </summary>
	private void KeyDialog(){
		List<string> replics = new List<string>();
		replics.Add(I2.Loc.ScriptLocalization.Get("tutorial/ghost_10")); 

		GameObject blob = Instantiate(Resources.Load("DialogBlob"), new Vector3(0,0,0), Quaternion.identity) as GameObject;
		Vector2[] dims = {new Vector2(365,165)};
		blob.GetComponent<BlobController>().INI(new string[] {replics[0]},dims, obj_ghost.transform.position - new Vector3(140,-100,0), BLOBPOINTER.down,0);
		blob.GetComponent<BlobController>().AddEndAction(KeyDialogEnd);
		blob.GetComponent<BlobController>().EndByClick();

		Block block = Block.fieldBlocks [4, 3];
		block.BlockOpenEvent -= KeyDialog;
	}

	void KeyDialogEnd(){
		Go.to(obj_ghost.transform, 0.35f, new GoTweenConfig ().vector3Prop ("localScale", new Vector3 (0.9f, -0.9f, -1f), true).setEaseType (GoEaseType.ExpoInOut));
		// The next EachFloorEvents call starts the second-floor setup.
		GameController.Instance.EachFloorEvents += LoadSecondLevel;
	}

	/// <summary>
	/// Runs once per subscription. Clicking block [1,2]'s child opens the morale tip, and block
	/// [0,2]'s child is shown, opened and hooked to PickUpMeat.
	/// </summary>
	void LoadSecondLevel(){
		GameController.Instance.EachFloorEvents -= LoadSecondLevel;
		Block block = Block.fieldBlocks [1, 2];
		block.childObject.ClickEvent += ShowMoraleTutorial;
		block = Block.fieldBlocks [0, 2];
		block.childObject.gameObject.SetActive (true);
		block.childObject.OpenAction ();
		block.childObject.ClickEvent += PickUpMeat;
		boxCollider.enabled = true;

		// A tween on this object with no properties works only as a 0.75-second timer before
		// MeatTutorial.
		Go.to (this, 0.75f, new GoTweenConfig ().onComplete (_obj => {
			MeatTutorial ();
		}));
	}

	private void ShowMoraleTutorial(){
		Hashtable ht = new Hashtable();
		Action act = MoraleTutorialEnded;
		ht.Add("endAction", act);
		GlobalController.Instance.AddMenu("tip_morale", ht);
	}

	/// <summary>
	/// Places an arrow at x 5, y 410, rotated -180 degrees, so it points the other way.
	/// </summary>
	private void MoraleTutorialEnded(){
		GameObject arrow = Instantiate(Resources.Load("obj_arrow"), HeroGui.use.hero_bag.position + new Vector3(-10,130,0), Quaternion.identity) as GameObject;
		tr_arrow = arrow.transform;
		Go.killAllTweensWithTarget(tr_arrow);
		tr_arrow.position = new Vector3(5,410, tr_arrow.position.z);
		tr_arrow.localEulerAngles = new Vector3(0,0,-180);
		Go.to(tr_arrow, 0.6f, new GoTweenConfig().vector3Prop("localPosition",new Vector3(0,50,0),true).setEaseType(GoEaseType.SineInOut).setIterations(-1, GoLoopType.PingPong));

		// List.Find returns null when no button has this ID, and the += on null then throws
		// NullReferenceException.
		Button_listener.buttons.Find(item => item.SelfID == "btn_morale").ClickEvent += CloseMoraleTut;

		// The next menu callback of any menu runs OpenMoraleMenu, which unhooks itself.
		Menu_base.menuCallBack += OpenMoraleMenu;
	}

	void OpenMoraleMenu(Menu_base b){
		Button_listener.buttons.Find(item => item.SelfID == "btn_tipMorale").ClickEvent += ProceedTutorialFloor2;
		Menu_base.menuCallBack -= OpenMoraleMenu;
	}

	void CloseMoraleTut(){
		tr_arrow.gameObject.SetActive(false);
	}

	/// <summary>
	/// Unhooks itself so the coroutine starts only once.
	/// </summary>
	void ProceedTutorialFloor2(){
		Button_listener.buttons.Find(item => item.SelfID == "btn_tipMorale").ClickEvent -= ProceedTutorialFloor2;
		StartCoroutine(coContinueTutorialFloor2());
	}

	/// <summary>
	/// Stops the morale button from hiding the arrow. It reveals six fixed blocks one every 0.2
	/// seconds, about 1.2 seconds in all, then waits for two hex-button presses.
	/// </summary>
	private IEnumerator coContinueTutorialFloor2(){
		Button_listener.buttons.Find(item => item.SelfID == "btn_morale").ClickEvent -= CloseMoraleTut;
		List<Block> blocksToOpen = new List<Block>();
		blocksToOpen.Add (Block.fieldBlocks [1, 0]);
		blocksToOpen.Add (Block.fieldBlocks [1, 4]);
		blocksToOpen.Add (Block.fieldBlocks [1, 1]);
		blocksToOpen.Add (Block.fieldBlocks [1, 3]);
		blocksToOpen.Add (Block.fieldBlocks [0, 3]);
		blocksToOpen.Add (Block.fieldBlocks [0, 1]);
		Block.CheckForOpenedBlocks ();
		for (int i = 0; i < blocksToOpen.Count; i++) {
			blocksToOpen [i].unHide (true);
			yield return new WaitForSeconds (0.2f);
		}

		Block block = Block.fieldBlocks [1, 0];
		block.childObject.GetComponent<Hex_button> ().ClickEventButton += ButtonPressed;
		block = Block.fieldBlocks [1, 4];
		block.childObject.GetComponent<Hex_button> ().ClickEventButton += ButtonPressed;


		// Polls once per frame; it loops forever if the two buttons never report presses.
		while (buttons_pressed < 2) {
			yield return null;
		}

		// The hidden list is taken after the presses. Only its last entry gets false. With five
		// hidden blocks, indices 0 to 3 get true and index 4 gets false; with none, the loop is
		// skipped.
		blocksToOpen = Block.allBlocks.FindAll (item => item.isHidden == true);
		for (int i = 0; i < blocksToOpen.Count; i++) {
			if (i == blocksToOpen.Count - 1) {				
				blocksToOpen [i].unHide(false);
			} else {
				blocksToOpen [i].unHide (true);
			}
			yield return new WaitForSeconds (0.2f);
		}

		yield return new WaitForSeconds(1);
		block = Block.fieldBlocks [2, 2];
		block.childObject.gameObject.SetActive(true);
		// Activates the child of [2,2] and fires its open event. The child must have an
		// ObjectMonster component for the BossKill hook to attach.
		block.TriggerOpenEvent();
		block.childObject.GetComponent<ObjectMonster>().GetDestroyed += BossKill;
		boxCollider.enabled = true;

		yield return new WaitForSeconds(1.1f);
		AudioClip clip = SoundManager.Load ("undead_boss_01");
		SoundManager.PlayImmediately (clip);

		// Relative scale offset of (-0.9,0.9,1); BossQuest adds (0.9,-0.9,-1), which cancels it.
		Go.to(obj_ghost.transform, 0.35f, new GoTweenConfig ().vector3Prop ("localScale", new Vector3 (-0.9f, 0.9f, 1f), true).setEaseType (GoEaseType.BackInOut));

		yield return new WaitForSeconds(0.6f);
		List<string> replics = new List<string>();
		replics.Add(I2.Loc.ScriptLocalization.Get("tutorial/ghost_11"));
		GameObject blob = Instantiate(Resources.Load("DialogBlob"), new Vector3(0,0,0), Quaternion.identity) as GameObject;
		Vector2[] dims = {new Vector2(360,180)};
		blob.GetComponent<BlobController>().INI(new string[] {replics[0]},dims, obj_ghost.transform.position - new Vector3(140,-100,0), BLOBPOINTER.down,0);
		blob.GetComponent<BlobController>().AddEndAction(BossQuest);
		blob.GetComponent<BlobController>().EndByClick();
	}

	/// <summary>
	/// Switches the sound connection to "game", turns the ghost, and starts GhostThanksDialog when
	/// the tween completes.
	/// </summary>
	private void BossKill(ObjectCore m){
		SoundManager.PlayConnection ("game");
		Go.to(obj_ghost.transform, 0.35f, new GoTweenConfig ().vector3Prop ("localScale", new Vector3 (-0.9f, 0.9f, 1f), true).setEaseType (GoEaseType.BackInOut).onComplete(obj =>{GhostThanksDialog();}));
	}

	/// <summary>
	/// Disables the collider, opens the portal tip and turns the ghost back.
	/// </summary>
	private void BossQuest(){
		boxCollider.enabled = false;
		GlobalController.Instance.AddMenu("tip_portal");
		Go.to(obj_ghost.transform, 0.35f, new GoTweenConfig ().vector3Prop ("localScale", new Vector3 (0.9f, -0.9f, -1f), true).setEaseType (GoEaseType.ExpoInOut));

	}

	/// <summary>
	/// Two lines, then ActivatePortal.
	/// </summary>
	private void GhostThanksDialog(){
		List<string> replics = new List<string>();
		replics.Add(I2.Loc.ScriptLocalization.Get("tutorial/ghost_12"));
		replics.Add(I2.Loc.ScriptLocalization.Get("tutorial/ghost_13"));

		GameObject blob = Instantiate(Resources.Load("DialogBlob"), new Vector3(0,0,0), Quaternion.identity) as GameObject;
		Vector2[] dims = {new Vector2(365,165),new Vector2(365,165)};
		blob.GetComponent<BlobController>().INI(new string[] {replics[0],replics[1]},dims, obj_ghost.transform.position - new Vector3(140,-100,0), BLOBPOINTER.down,0);
		blob.GetComponent<BlobController>().AddEndAction(ActivatePortal);
		blob.GetComponent<BlobController>().EndByClick();
	}

	/// <summary>
	/// Shows a final timed line and fades the ghost. The tutorial flag is cleared and saved at
	/// once, two seconds before the portal is activated.
	/// </summary>
	private void ActivatePortal(){
		List<string> replics = new List<string>();
		replics.Add(I2.Loc.ScriptLocalization.Get("tutorial/ghost_14"));
		GameObject blob = Instantiate(Resources.Load("DialogBlob"), new Vector3(0,0,0), Quaternion.identity) as GameObject;
		Vector2[] dims = {new Vector2(365,165)};
		blob.GetComponent<BlobController>().INI(new string[] {replics[0]},dims, obj_ghost.transform.position - new Vector3(140,-100,0), BLOBPOINTER.down,0);
		blob.GetComponent<BlobController>().EndByTime(2);

		List<SpriteRenderer> spr = obj_ghost.GetComponent<HeroPieces>().hero_piecesList;
		for(int i = 0; i < spr.Count; i++){
			// A relative color offset of (0,0,0,-1) lowers alpha by one over a second, so a piece
			// starting fully opaque ends transparent.
			Go.to(spr[i], 1,new GoTweenConfig().colorProp("color",new Color(0,0,0,-1),true).setEaseType(GoEaseType.Linear));
		}

		Go.to (this, 2, new GoTweenConfig ().onComplete (obj => {
			ActivatePortalEnd ();
		}));
		DataController.CurrentData.gameStatistics.data.isTutorialEnabled = false;
		GameStatics.Save ();
	}

	void ActivatePortalEnd(){
		// Needs a HexPortal on block [4,2]'s child.
		Block.fieldBlocks [4, 2].childObject.GetComponent<HexPortal> ().ActivatePortal ();
	}

	/// <summary>
	/// Does not check which button was pressed.
	/// </summary>
	private void ButtonPressed(){
		buttons_pressed++;
	}


	void Update () {
		
	}
}
