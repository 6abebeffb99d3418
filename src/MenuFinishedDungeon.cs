/*
 * Shows a dungeon's summary. INI finds the dungeon named by "dIDName" in the current world's list
 * and stores it as the current dungeon data. It then fills the name, description, floor, kill and
 * death counts, and dims hero icons for classes without progress. The "CloseMenu_chooseDungeon"
 * message closes the menu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using I2.Loc;

using DG.Tweening;

using Random = UnityEngine.Random;
public class MenuFinishedDungeon : Menu_base {

	[SerializeField]
	private tk2dTextMesh tMesh_dLeib;
	[SerializeField]
	private tk2dTextMesh tMesh_dLevel;
	[SerializeField]
	private tk2dTextMesh tmesh_description;
	[SerializeField]
	private tk2dTextMesh tmesh_dungeonAmount;
	[SerializeField]
	private tk2dTextMesh tmesh_killedMonsterAmount;
	[SerializeField]
	private tk2dTextMesh tmesh_killedTimes;
	[SerializeField]
	private tk2dSprite spr_bgDialog;

	string dungeonID;
	[SerializeField]
	private List<tk2dBaseSprite> spr_heroesList = new List<tk2dBaseSprite>();
	private Dictionary<HEROCLASS,tk2dBaseSprite> spr_heroIconsDict = new Dictionary<HEROCLASS,tk2dBaseSprite>();

	
	protected override void Awake ()
	{
		base.Awake ();		
	}
	protected override void INI (Hashtable h)
	{
		dungeonID = (string)h ["dIDName"];
		spr_bgDialog.SetSprite (MapEvents.Instance.worldType.ToString ());
		// Find returns null when no name matches, and the following lines dereference the result,
		// so the id must exist in this world's list.
		DataController.CurrentData.currentDungeonData = DungeonData.dungeonDatasDict [DataController.CurrentData.currentWorldType].Find (item => item.nameID == dungeonID);

		// The localized text is split on '#': part 0 is the name and part 1 the description, so
		// the text needs at least one '#'.
		var arr = ScriptLocalization.Get ("dungeons/" + DataController.CurrentData.currentDungeonData.nameID).Split ('#');
		tMesh_dLeib.text =arr [0];
		Debug.Log(DataController.CurrentData.currentDungeonData.amount_monstersKilled);
		tMesh_dLeib.maxChars = tMesh_dLeib.text.Length;
		// The count shown is one less than floorAmount, so 6 floors show as "5".
		tmesh_dungeonAmount.text = (DataController.CurrentData.currentDungeonData.floorAmount - 1)+ "";
		tmesh_killedMonsterAmount.text = DataController.CurrentData.currentDungeonData.amount_monstersKilled+"";
		tmesh_killedTimes.text = DataController.CurrentData.currentDungeonData.amount_deaths+"";
		tmesh_description.text = arr [1];
		tmesh_description.maxChars = tmesh_description.text.Length;
		
		spr_heroIconsDict.Clear();
		// Icons are taken by position, so spr_heroesList needs at least six sprites, in this class
		// order.
		spr_heroIconsDict.Add(HEROCLASS.Paladin,spr_heroesList[0]);	
		spr_heroIconsDict.Add(HEROCLASS.Vampire,spr_heroesList[1]);	
		spr_heroIconsDict.Add(HEROCLASS.Witch,spr_heroesList[2]);	
		spr_heroIconsDict.Add(HEROCLASS.Bard,spr_heroesList[3]);	
		spr_heroIconsDict.Add(HEROCLASS.Demoness,spr_heroesList[4]);	
		spr_heroIconsDict.Add(HEROCLASS.Werewolf,spr_heroesList[5]);	
		// The cast relies on these classes having the values 0 to 5 in list order. Classes with
		// progress get opaque black; the others get black at 0.35 alpha.
		for(int i = 0;i<spr_heroesList.Count;i++){
			if(DataController.CurrentData.currentDungeonData.heroesProgress[(HEROCLASS)i]){
				spr_heroIconsDict[(HEROCLASS)i].color = new Color(0,0,0);
			}
			else{
				spr_heroIconsDict[(HEROCLASS)i].color = new Color(0,0,0,0.35f);
			}
		}

	}

	protected override void OnEnable()
	{
		base.OnEnable ();
		Messenger.AddListener("CloseMenu_chooseDungeon",CloseMenu_chooseDungeon);		
	}


	protected override void OnDisable()
	{
		base.OnDisable ();
		Messenger.RemoveListener("CloseMenu_chooseDungeon",CloseMenu_chooseDungeon);
	}
	
	void  CloseMenu_chooseDungeon (){
		Exit ();
	}

	protected override void EndHandler (AbstractGoTween tw)
	{
		base.EndHandler (tw);

	}
}
