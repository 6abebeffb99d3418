/*
 * Runs a branching quest dialog with a dummy portrait, a peasant portrait and several sub-menus.
 * The code swaps one sub-menu for another behind a black fade. Each branch is started by a button
 * whose up-message method name is set to one of this class's methods. Timed Go tweens on this
 * object act as delayed callbacks, so text, menus and the scroll area change while the screen is
 * dark. The compromise branch is a mini-game of three questions: it records the fixed answer of
 * each question asked and ends with a win or fail screen after the third.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Quest_ScarecrowsUnion : Menu_base
{

	/// <summary>
	/// Sub-menu roots by index: 0 is the start menu, 1 the scarecrow talk, 2 the farmer talk, 3 the
	/// burn result, and 4 the compromise game.
	/// </summary>
	[SerializeField] List<GameObject> obj_menus;
	[SerializeField] Transform transform_dummy, transform_peasant;
	[SerializeField] tk2dTextMesh tmesh_plot;
	/// <summary>
	/// Full-screen sprite that is faded to black and back to hide each menu swap.
	/// </summary>
	[SerializeField] tk2dBaseSprite spr_fakeFader;

	/// <summary>
	/// Quest block from the map, taken from the open arguments and finished in FinishQuest_00.
	/// </summary>
	MapBlockQuest questBlock;
	[SerializeField] tk2dUIScrollableArea scrollableArea;
	[SerializeField] List<Button_listener> compromiseButtonList;
	[SerializeField] GameObject obj_bar;
	[SerializeField] List<Button_listener> buttons;

	/// <summary>
	/// text_index is the page currently shown from raws, and text_index_max is the number of pages.
	/// </summary>
	int text_index, text_index_max;
	/// <summary>
	/// Questions left in the compromise game. Each AskFor method lowers it by one, and reaching
	/// zero ends the game.
	/// </summary>
	int attemps = 3;
	/// <summary>
	/// The fixed answer of each question asked, stored in the order asked.
	/// </summary>
	List<bool> allVals = new List<bool>();
	string[] raws;
	string askProp, responseProp;
	string[] rawAsking;
	/// <summary>
	/// Fixed answers for the six questions. Exactly three are true, so a player who asks three
	/// questions wins only by picking all three true ones. The AskFor methods look these keys up by
	/// exact string, so renaming a key throws KeyNotFoundException.
	/// </summary>
	Dictionary<string, bool> prompts = new Dictionary<string, bool> {
		{"hats",true},
		{"salary", false},
		{"Abolition to burn scarecrows",true},
		{"Day off",false},
		{"Insurance",false},
		{"Clothes",true},
	};

	/// <summary>
	/// Reads the quest block from the "questBlockID" entry, hides the scroll bar, and shows the
	/// opening plot. Throughout this class, maxChars is set to the text length before Commit so the
	/// whole string is rendered.
	/// </summary>
	protected override void INI ( Hashtable h )
	{
		questBlock = (MapBlockQuest)h["questBlockID"];

		obj_bar.SetActive ( false );
		scrollableArea.ContentLength = 210;

		tmesh_plot.text = I2.Loc.ScriptLocalization.Get ( "quest_ScarecrowsUnion/plot" );
		tmesh_plot.maxChars = tmesh_plot.text.Length;
		tmesh_plot.Commit ();
	}

	protected override void OnEnable ()
	{
		base.OnEnable ();

	}
	protected override void OnDisable ()
	{
		base.OnDisable ();
	}

	/// <summary>
	/// Grows the dummy portrait to full scale and moves it into place. At 0.6s, after both
	/// 0.1s-delayed tweens have had time to run, it snaps any unfinished portrait tween to its end
	/// value.
	/// </summary>
	protected override void OpenAction ()
	{
		Go.to ( transform_dummy, 0.2f, new GoTweenConfig ().setEaseType ( GoEaseType.Linear ).vector3Prop ( "localScale",
		        new Vector3 ( 1, 1, 1 ) ).setDelay ( 0.1f ), true );

		Go.to ( transform_dummy, 0.5f, new GoTweenConfig ().setEaseType ( GoEaseType.BackOut ).vector3Prop ( "localPosition",
		        new Vector3 ( 185, 420, -1 ) ).setDelay ( 0.1f ), true );

		Go.to ( this, 0.6f, new GoTweenConfig ().onComplete ( _obj =>
		{
			CompletePortraitTween ( transform_dummy );
		} ), true );
	}

	/// <summary>
	/// Loads the localized string for id into the plot mesh and commits it.
	/// </summary>
	void ChangeText ( string id )
	{
		tmesh_plot.text = I2.Loc.ScriptLocalization.Get ( id );
		tmesh_plot.maxChars = tmesh_plot.text.Length;
		tmesh_plot.Commit ();
	}

	/// <summary>
	/// Sets a button's label from its "text" child. With isFromLoc false, id is used as the literal
	/// text. The mesh is not committed here.
	/// </summary>
	void ChangeButtonText ( Button_listener btn, string id, bool isFromLoc = true )
	{
		tk2dTextMesh tmesh_btn = btn.transform.FindChild ( "text" ).GetComponent<tk2dTextMesh> ();
		if ( isFromLoc )
			tmesh_btn.text = I2.Loc.ScriptLocalization.Get ( id );
		else
			tmesh_btn.text = id;
		tmesh_btn.maxChars = tmesh_btn.text.Length;
	}

	/// <summary>
	/// Sets the scroll content length and shows or hides the scroll bar together.
	/// </summary>
	void HandleScrollBar ( float length, bool isActive )
	{
		scrollableArea.ContentLength = length;
		obj_bar.SetActive ( isActive );
	}

	/// <summary>
	/// Rebinds the first button before the menu appears, so its next press goes to
	/// WhatScareCrownWant.
	/// </summary>
	void OpenScareCrownDialog ()
	{
		buttons [0].ReturnUI ().SendMessageOnUpMethodName = "WhatScareCrownWant";


		// PingPong with 2 iterations plays the shrink and the move out and then back, so the
		// portrait ends where it started.
		Go.to ( transform_dummy, 0.1f, new GoTweenConfig ().setEaseType ( GoEaseType.Linear ).vector3Prop ( "localScale",
		        new Vector3 ( 0.5f, 0.5f, 0.5f ) ).setDelay ( 0.5f ).setIterations ( 2, GoLoopType.PingPong ), true );

		Go.to ( transform_dummy, 0.5f, new GoTweenConfig ().setEaseType ( GoEaseType.BackIn ).vector3Prop ( "localPosition",
		        new Vector3 ( 134, 260, -1 ) ).setDelay ( 0.1f ).setIterations ( 2, GoLoopType.PingPong ), true );

		// Finishes any fade still running from an earlier transition, so this fade starts from a
		// known state.
		Go.tweensWithTarget ( spr_fakeFader ).ForEach ( tw => tw.complete () );

		spr_fakeFader.gameObject.SetActive ( true );
		// 0.25s to black and 0.25s back (two PingPong iterations) gives a 0.5s fade. The sprite is
		// switched off when the 0.5s timer below fires.
		Go.to ( spr_fakeFader, 0.25f, new GoTweenConfig ().setEaseType ( GoEaseType.Linear ).colorProp ( "color",
		        new Color ( 0, 0, 0, 1 ), true ).setIterations ( 2, GoLoopType.PingPong ), true );

		Go.to ( spr_fakeFader, 0.5f, new GoTweenConfig ().onComplete ( _obj =>
		{
			spr_fakeFader.gameObject.SetActive ( false );
		} ), true );

		// These empty tweens on this object only wait and then call back. The swaps at 0.25 to
		// 0.27s land while the fader is near full black. Menu 0 is hidden at 0.25s, before menu 1
		// is shown at 0.26s.
		Go.to ( this, 0.25f, new GoTweenConfig ().onComplete ( _obj =>
		{
			obj_menus [0].SetActive ( false );
		} ), true );

		Go.to ( this, 0.26f, new GoTweenConfig ().onComplete ( _obj =>
		{
			obj_menus [1].SetActive ( true );
		} ), true );

		Go.to ( this, 0.26f, new GoTweenConfig ().onComplete ( _obj =>
		{
			ChangeText ( "quest_ScarecrowsUnion/plot1" );
		} ), true );
		Go.to ( this, 0.27f, new GoTweenConfig ().onComplete ( _obj =>
		{
			ChangeButtonText ( buttons [0], "quest_ScarecrowsUnion/opt1_1" );
		} ), true );
		Go.to ( this, 0.26f, new GoTweenConfig ().onComplete ( _obj =>
		{
			// Longer content, with the bar visible, for the scarecrow talk.
			HandleScrollBar ( 460, true );
		} ), true );
	}

	/// <summary>
	/// Splits the plot2 text on "[/div]" into pages and shows the first. It then rebinds the button
	/// to step through the pages with a Continue label.
	/// </summary>
	void WhatScareCrownWant ()
	{
		scrollableArea.ContentLength = 210;
		obj_bar.SetActive ( false );
		raws = I2.Loc.ScriptLocalization.Get ( "quest_ScarecrowsUnion/plot2" ).Split ( new string[] { "[/div]" }, System.StringSplitOptions.None );
		text_index_max = raws.Length;

		tmesh_plot.text = raws [0];
		tmesh_plot.maxChars = tmesh_plot.text.Length;
		tmesh_plot.Commit ();

		buttons [0].ReturnUI ().SendMessageOnUpMethodName = "ContinueGettingInfo";

		buttons [0].transform.FindChild ( "text" ).GetComponent<tk2dTextMesh> ().text = I2.Loc.ScriptLocalization.Get ( "quest_ScarecrowsUnion/Continue" );
	}

	/// <summary>
	/// Moves to the next page, clamped to the last one. With three pages, presses show pages 1 and
	/// then 2. On page 2, which equals text_index_max - 1, the button becomes "ok" and leads back
	/// to the start. If there is only one page, the first press already reaches that branch.
	/// </summary>
	void ContinueGettingInfo ()
	{
		text_index++;
		text_index = Mathf.Clamp ( text_index, 0, text_index_max - 1 );

		tmesh_plot.text = raws [text_index];
		tmesh_plot.maxChars = tmesh_plot.text.Length;
		tmesh_plot.Commit ();

		if ( text_index == text_index_max - 1 ) {
			buttons [0].ReturnUI ().SendMessageOnUpMethodName = "GetBackToStartFromScraw";
			buttons [0].transform.FindChild ( "text" ).GetComponent<tk2dTextMesh> ().text = I2.Loc.ScriptLocalization.Get ( "quest_ScarecrowsUnion/ok" );
		}
	}

	/// <summary>
	/// Sends the dummy away without PingPong, so it stays shrunk while the peasant portrait slides
	/// to (183,400,0) after a 0.4s delay. At 1s the dummy's tweens are forced to their end values.
	/// </summary>
	void OpenFarmerDialog ()
	{
		Go.to ( transform_dummy, 0.1f, new GoTweenConfig ().setEaseType ( GoEaseType.Linear ).vector3Prop ( "localScale",
		        new Vector3 ( 0.5f, 0.5f, 0.5f ) ).setDelay ( 0.5f ), true );

		Go.to ( transform_dummy, 0.5f, new GoTweenConfig ().setEaseType ( GoEaseType.BackIn ).vector3Prop ( "localPosition",
		        new Vector3 ( 134, 260, -1 ) ).setDelay ( 0.1f ), true );

		spr_fakeFader.gameObject.SetActive ( true );
		Go.to ( spr_fakeFader, 0.25f, new GoTweenConfig ().setEaseType ( GoEaseType.Linear ).colorProp ( "color",
		        new Color ( 0, 0, 0, 1 ), true ).setIterations ( 2, GoLoopType.PingPong ), true );

		Go.to ( spr_fakeFader, 0.5f, new GoTweenConfig ().onComplete ( _obj =>
		{
			spr_fakeFader.gameObject.SetActive ( false );
		} ), true );

		Go.to ( this, 0.26f, new GoTweenConfig ().onComplete ( _obj =>
		{
			HandleScrollBar ( 250, false );
		} ), true );
		Go.to ( this, 0.26f, new GoTweenConfig ().onComplete ( _obj =>
		{
			ChangeText ( "quest_ScarecrowsUnion/plot3" );
		} ), true );
		Go.to ( this, 0.25f, new GoTweenConfig ().onComplete ( _obj =>
		{
			obj_menus [2].SetActive ( true );
		} ), true );
		Go.to ( this, 0.25f, new GoTweenConfig ().onComplete ( _obj =>
		{
			obj_menus [0].SetActive ( false );
		} ), true );

		Go.to ( this, 0.27f, new GoTweenConfig ().onComplete ( _obj =>
		{
			ChangeButtonText ( buttons [1], "quest_ScarecrowsUnion/opt1_2" );
		} ), true );

		Go.to ( this, 1f, new GoTweenConfig ().onComplete ( _obj =>
		{
			CompletePortraitTween ( transform_dummy );
		} ), true );

		Go.to ( transform_peasant, 0.5f, new GoTweenConfig ().setEaseType ( GoEaseType.BackIn ).vector3Prop ( "localPosition",
		        new Vector3 ( 183, 400, 0 ) ).setDelay ( 0.4f ), true );
	}

	/// <summary>
	/// Shows what the peasants offer, then turns the farmer button into "ok", which leads back to
	/// the start menu.
	/// </summary>
	void WhatCanPeasantsOffer ()
	{
		ChangeText ( "quest_ScarecrowsUnion/plot4" );

		buttons [1].ReturnUI ().SendMessageOnUpMethodName = "GetBackToStartFromPeas";
		ChangeButtonText ( buttons [1], "quest_ScarecrowsUnion/ok" );
	}

	/// <summary>
	/// The same fade-and-swap pattern, opening the burn result in menu 3 with its text.
	/// </summary>
	void BurnScareCrown ()
	{
		Go.to ( transform_dummy, 0.1f, new GoTweenConfig ().setEaseType ( GoEaseType.Linear ).vector3Prop ( "localScale",
		        new Vector3 ( 0.5f, 0.5f, 0.5f ) ).setDelay ( 0.5f ), true );

		Go.to ( transform_dummy, 0.5f, new GoTweenConfig ().setEaseType ( GoEaseType.BackIn ).vector3Prop ( "localPosition",
		        new Vector3 ( 134, 260, -1 ) ).setDelay ( 0.1f ), true );

		spr_fakeFader.gameObject.SetActive ( true );
		Go.to ( spr_fakeFader, 0.25f, new GoTweenConfig ().setEaseType ( GoEaseType.Linear ).colorProp ( "color",
		        new Color ( 0, 0, 0, 1 ), true ).setIterations ( 2, GoLoopType.PingPong ), true );

		Go.to ( spr_fakeFader, 0.5f, new GoTweenConfig ().onComplete ( _obj =>
		{
			spr_fakeFader.gameObject.SetActive ( false );
		} ), true );
		Go.to ( this, 0.26f, new GoTweenConfig ().onComplete ( _obj =>
		{
			HandleScrollBar ( 250, false );
		} ), true );
		Go.to ( this, 0.26f, new GoTweenConfig ().onComplete ( _obj =>
		{
			ChangeText ( "quest_ScarecrowsUnion/Burn" );
		} ), true );
		Go.to ( this, 0.25f, new GoTweenConfig ().onComplete ( _obj =>
		{
			obj_menus [3].SetActive ( true );
		} ), true );
		Go.to ( this, 0.25f, new GoTweenConfig ().onComplete ( _obj =>
		{
			obj_menus [0].SetActive ( false );
		} ), true );
		Go.to ( this, 1f, new GoTweenConfig ().onComplete ( _obj =>
		{
			CompletePortraitTween ( transform_dummy );
		} ), true );
	}

	/// <summary>
	/// The same fade-and-swap pattern into menu 4, with the peasant brought in as in the farmer
	/// branch. The mini-game is set up at 0.26s while the screen is dark.
	/// </summary>
	void FindCompromise ()
	{
		Go.to ( transform_dummy, 0.1f, new GoTweenConfig ().setEaseType ( GoEaseType.Linear ).vector3Prop ( "localScale",
		        new Vector3 ( 0.5f, 0.5f, 0.5f ) ).setDelay ( 0.5f ), true );
		Go.to ( transform_dummy, 0.5f, new GoTweenConfig ().setEaseType ( GoEaseType.BackIn ).vector3Prop ( "localPosition",
		        new Vector3 ( 134, 260, -1 ) ).setDelay ( 0.1f ), true );

		spr_fakeFader.gameObject.SetActive ( true );
		Go.to ( spr_fakeFader, 0.25f, new GoTweenConfig ().setEaseType ( GoEaseType.Linear ).colorProp ( "color",
		        new Color ( 0, 0, 0, 1 ), true ).setIterations ( 2, GoLoopType.PingPong ), true );

		Go.to ( spr_fakeFader, 0.5f, new GoTweenConfig ().onComplete ( _obj =>
		{
			spr_fakeFader.gameObject.SetActive ( false );
		} ), true );
		Go.to ( this, 0.26f, new GoTweenConfig ().onComplete ( _obj =>
		{
			HandleScrollBar ( 250, false );
		} ), true );

		Go.to ( this, 0.25f, new GoTweenConfig ().onComplete ( _obj =>
		{
			obj_menus [4].SetActive ( true );
		} ), true );
		Go.to ( this, 0.25f, new GoTweenConfig ().onComplete ( _obj =>
		{
			obj_menus [0].SetActive ( false );
		} ), true );

		Go.to ( this, 0.27f, new GoTweenConfig ().onComplete ( _obj =>
		{
			ChangeButtonText ( buttons [1], "quest_ScarecrowsUnion/opt1_2" );
		} ), true );

		Go.to ( this, 1f, new GoTweenConfig ().onComplete ( _obj =>
		{
			CompletePortraitTween ( transform_dummy );
		} ), true );
		Go.to ( transform_peasant, 0.5f, new GoTweenConfig ().setEaseType ( GoEaseType.BackIn ).vector3Prop ( "localPosition",
		        new Vector3 ( 183, 400, 0 ) ).setDelay ( 0.4f ), true );

		Go.to ( this, 0.26f, new GoTweenConfig ().onComplete ( _obj =>
		{
			FindCompromiseMiniGame ();
		} ), true );
	}



	/// <summary>
	/// The placeholders are blanked because nothing has been asked yet, and [val] shows the
	/// starting count of questions. The Asking text must split into at least six parts. Part i
	/// becomes the label of compromise button i and is later shown as the question for askID i.
	/// </summary>
	void FindCompromiseMiniGame ()
	{
		string raw = I2.Loc.ScriptLocalization.Get ( "quest_ScarecrowsUnion/plot5" );
		string a = raw.Replace ( "[val]", attemps.ToString () );
		a = a.Replace ( "[val2]", " " );
		a = a.Replace ( "[val3]", " " );
		tmesh_plot.text = a;
		tmesh_plot.maxChars = tmesh_plot.text.Length;
		tmesh_plot.Commit ();

		rawAsking = I2.Loc.ScriptLocalization.Get ( "quest_ScarecrowsUnion/Asking" ).Split ( new string[] { "[/div]" }, System.StringSplitOptions.None );


		// Each button calls the method named here, so these strings must match the method names
		// below.
		compromiseButtonList [0].ReturnUI ().SendMessageOnUpMethodName = "AskForHats";
		compromiseButtonList [1].ReturnUI ().SendMessageOnUpMethodName = "AskForSalary";
		compromiseButtonList [2].ReturnUI ().SendMessageOnUpMethodName = "AskForAbolition";
		compromiseButtonList [3].ReturnUI ().SendMessageOnUpMethodName = "AskForDayOff";
		compromiseButtonList [4].ReturnUI ().SendMessageOnUpMethodName = "AskForInsurance";
		compromiseButtonList [5].ReturnUI ().SendMessageOnUpMethodName = "AskForClothes";

		ChangeButtonText ( compromiseButtonList [0], rawAsking [0], false );
		ChangeButtonText ( compromiseButtonList [1], rawAsking [1], false );
		ChangeButtonText ( compromiseButtonList [2], rawAsking [2], false );
		ChangeButtonText ( compromiseButtonList [3], rawAsking [3], false );
		ChangeButtonText ( compromiseButtonList [4], rawAsking [4], false );
		ChangeButtonText ( compromiseButtonList [5], rawAsking [5], false );
	}

	/// <summary>
	/// Rebuilds the plot5 line with the questions left, the text of the question just asked, and
	/// Yes or No for its answer. It then packs the remaining active buttons into a column with no
	/// gaps.
	/// </summary>
	void CheckCompromiseText ( int askID, bool response )
	{
		string raw = I2.Loc.ScriptLocalization.Get ( "quest_ScarecrowsUnion/plot5" );
		string a = raw.Replace ( "[val]", attemps.ToString () );
		a = a.Replace ( "[val2]", rawAsking [askID] );
		a = a.Replace ( "[val3]", response ? I2.Loc.ScriptLocalization.Get ( "quest_ScarecrowsUnion/Yes" ) : I2.Loc.ScriptLocalization.Get ( "quest_ScarecrowsUnion/No" ) );
		tmesh_plot.text = a;
		tmesh_plot.maxChars = tmesh_plot.text.Length;
		tmesh_plot.Commit ();

		List<Button_listener> zet = compromiseButtonList.FindAll ( _item => _item.gameObject.activeSelf );

		// Rows start at y 110 and step down by 80. With five buttons left they sit at 110, 30,
		// -50, -130 and -210.
		for ( int i = 0; i < zet.Count; i++ ) {
			zet [i].transform.localPosition = new Vector3 ( 5, 110 - i * 80, 1 );
		}

		// Callers decrement attemps before calling here, so the game ends right after the third
		// question is shown.
		if ( attemps == 0 ) {
			FinishCompromise ();
		}
	}

	/// <summary>
	/// The result is a win only when exactly three recorded answers are true. Example: asking hats,
	/// clothes and abolition gives three trues and Win; swapping any one for salary gives two trues
	/// and Fail.
	/// </summary>
	void FinishCompromise ()
	{
		bool hasWon = false;

		if ( allVals.FindAll ( _obj => _obj == true ).Count == 3 ) {
			tmesh_plot.text = I2.Loc.ScriptLocalization.Get ( "quest_ScarecrowsUnion/Win" );
			tmesh_plot.maxChars = tmesh_plot.text.Length;
			tmesh_plot.Commit ();
			hasWon = true;
		} else {
			tmesh_plot.text = I2.Loc.ScriptLocalization.Get ( "quest_ScarecrowsUnion/Fail" );
			tmesh_plot.maxChars = tmesh_plot.text.Length;
			tmesh_plot.Commit ();
		}

		// All question buttons are hidden, and the first is reused as a single Proceed button. Its
		// target depends on the result.
		for ( int i = 0; i < compromiseButtonList.Count; i++ ) {
			compromiseButtonList [i].gameObject.SetActive ( false );
		}

		compromiseButtonList [0].transform.localPosition = new Vector3 ( 5, 95, 1 );
		compromiseButtonList [0].gameObject.SetActive ( true );
		ChangeButtonText ( compromiseButtonList [0], "quest_ScarecrowsUnion/Proceed" );
		compromiseButtonList [0].ReturnUI ().SendMessageOnUpMethodName = hasWon ? "FinishQuest01" : "FinishQuest02";
	}

	void FinishQuest01 ()
	{
		Exit ();
	}

	void FinishQuest02 ()
	{
		Exit ();
	}

	/// <summary>
	/// Each AskFor method follows the same order: record the answer, spend one question, hide its
	/// own button so it can't be asked twice, then refresh the text with the matching askID.
	/// </summary>
	void AskForSalary ()
	{
		allVals.Add ( prompts ["salary"] );
		attemps--;
		compromiseButtonList [1].gameObject.SetActive ( false );
		CheckCompromiseText ( 1, prompts ["salary"] );

	}
	void AskForHats ()
	{
		allVals.Add ( prompts ["hats"] );

		attemps--;
		compromiseButtonList [0].gameObject.SetActive ( false );
		CheckCompromiseText ( 0, prompts ["hats"] );
	}
	void AskForAbolition ()

	{
		allVals.Add ( prompts ["Abolition to burn scarecrows"] );

		attemps--;
		compromiseButtonList [2].gameObject.SetActive ( false );
		CheckCompromiseText ( 2, prompts ["Abolition to burn scarecrows"] );
	}

	void AskForDayOff ()
	{
		allVals.Add ( prompts ["Day off"] );

		attemps--;
		compromiseButtonList [3].gameObject.SetActive ( false );
		CheckCompromiseText ( 3, prompts ["Day off"] );
	}

	void AskForInsurance ()
	{
		allVals.Add ( prompts ["Insurance"] );

		attemps--;
		compromiseButtonList [4].gameObject.SetActive ( false );
		CheckCompromiseText ( 4, prompts ["Insurance"] );
	}
	void AskForClothes ()
	{
		allVals.Add ( prompts ["Clothes"] );

		attemps--;
		compromiseButtonList [5].gameObject.SetActive ( false );
		CheckCompromiseText ( 5, prompts ["Clothes"] );
	}

	/// <summary>
	/// Resets paging so a later visit to the scarecrow talk starts on page one. The dummy's
	/// PingPong tweens return it to its start pose while menu 1 is swapped back for menu 0 in the
	/// dark.
	/// </summary>
	void GetBackToStartFromScraw ()
	{
		text_index = 0;

		Go.to ( transform_dummy, 0.1f, new GoTweenConfig ().setEaseType ( GoEaseType.Linear ).vector3Prop ( "localScale",
		        new Vector3 ( 0.5f, 0.5f, 0.5f ) ).setDelay ( 0.5f ).setIterations ( 2, GoLoopType.PingPong ), true );
		Go.to ( transform_dummy, 0.5f, new GoTweenConfig ().setEaseType ( GoEaseType.BackIn ).vector3Prop ( "localPosition",
		        new Vector3 ( 134, 260, -1 ) ).setDelay ( 0.1f ).setIterations ( 2, GoLoopType.PingPong ), true );

		spr_fakeFader.gameObject.SetActive ( true );
		Go.to ( spr_fakeFader, 0.25f, new GoTweenConfig ().setEaseType ( GoEaseType.Linear ).colorProp ( "color",
		        new Color ( 0, 0, 0, 1 ), true ).setIterations ( 2, GoLoopType.PingPong ), true );
		Go.to ( spr_fakeFader, 0.5f, new GoTweenConfig ().onComplete ( _obj =>
		{
			spr_fakeFader.gameObject.SetActive ( false );
		} ), true );
		Go.to ( this, 0.26f, new GoTweenConfig ().onComplete ( _obj =>
		{
			HandleScrollBar ( 250, false );
		} ), true );
		Go.to ( this, 0.26f, new GoTweenConfig ().onComplete ( _obj =>
		{
			ChangeText ( "quest_ScarecrowsUnion/plot" );
		} ), true );
		Go.to ( this, 0.25f, new GoTweenConfig ().onComplete ( _obj =>
		{
			obj_menus [0].SetActive ( true );
		} ), true );
		Go.to ( this, 0.25f, new GoTweenConfig ().onComplete ( _obj =>
		{
			obj_menus [1].SetActive ( false );
		} ), true );
		Go.to ( this, 1f, new GoTweenConfig ().onComplete ( _obj =>
		{
			CompletePortraitTween ( transform_dummy );
		} ), true );
	}

	/// <summary>
	/// Also resets paging, and restores the farmer button to WhatCanPeasantsOffer. The peasant
	/// slides back down to (183,240,0), and the dummy is scaled and moved back to its OpenAction
	/// pose after 0.5s.
	/// </summary>
	void GetBackToStartFromPeas ()
	{
		text_index = 0;
		buttons [1].ReturnUI ().SendMessageOnUpMethodName = "WhatCanPeasantsOffer";
		Go.to ( transform_peasant, 0.5f, new GoTweenConfig ().setEaseType ( GoEaseType.BackOut ).vector3Prop ( "localPosition",
		        new Vector3 ( 183, 240, 0 ) ).setDelay ( 0 ), true );

		spr_fakeFader.gameObject.SetActive ( true );
		Go.to ( spr_fakeFader, 0.25f, new GoTweenConfig ().setEaseType ( GoEaseType.Linear ).colorProp ( "color",
		        new Color ( 0, 0, 0, 1 ), true ).setIterations ( 2, GoLoopType.PingPong ), true );
		Go.to ( spr_fakeFader, 0.5f, new GoTweenConfig ().onComplete ( _obj =>
		{
			spr_fakeFader.gameObject.SetActive ( false );
		} ), true );
		Go.to ( this, 0.26f, new GoTweenConfig ().onComplete ( _obj =>
		{
			HandleScrollBar ( 250, false );
		} ), true );
		Go.to ( this, 0.26f, new GoTweenConfig ().onComplete ( _obj =>
		{
			ChangeText ( "quest_ScarecrowsUnion/plot" );
		} ), true );
		Go.to ( this, 0.25f, new GoTweenConfig ().onComplete ( _obj =>
		{
			obj_menus [0].SetActive ( true );
		} ), true );
		Go.to ( this, 0.25f, new GoTweenConfig ().onComplete ( _obj =>
		{
			obj_menus [2].SetActive ( false );
		} ), true );
		Go.to ( this, 1f, new GoTweenConfig ().onComplete ( _obj =>
		{
			CompletePortraitTween ( transform_peasant );
		} ), true );
		Go.to ( transform_dummy, 0.2f, new GoTweenConfig ().setEaseType ( GoEaseType.Linear ).vector3Prop ( "localScale",
		        new Vector3 ( 1, 1, 1 ) ).setDelay ( 0.5f ), true );

		Go.to ( transform_dummy, 0.5f, new GoTweenConfig ().setEaseType ( GoEaseType.BackOut ).vector3Prop ( "localPosition",
		        new Vector3 ( 185, 420, -1 ) ).setDelay ( 0.5f ), true );
	}

	/// <summary>
	/// Forces every running tween on t to its end value, so the portrait settles at its target even
	/// if the tweens had not finished.
	/// </summary>
	void CompletePortraitTween ( Transform t )
	{
		Go.tweensWithTarget ( t ).ForEach ( tw => tw.complete () );
	}

	/// <summary>
	/// Attaches two completion handlers before calling Exit. They add 75 coins through the global
	/// map controller and finish the quest block stored in INI.
	/// </summary>
	void FinishQuest_00 ()
	{
		OnComplete += _obj => ControllerGlobalMap.Instance.AddCoins ( 75 );
		OnComplete += _obj => questBlock.finish_quest ();
		Exit ();
	}
}
