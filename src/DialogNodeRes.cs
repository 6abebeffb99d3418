/*
 * Dialog nodes register themselves in a static dictionary keyed by dialog name, so each name's
 * list holds its nodes in construction order; AddNPC attaches a speaker and side through chaining.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class DialogNodeRes {
	/// <summary>
	/// Dialogs.Key = dialogName,  list = Диалоги выдающиеся по этому ключу
	/// </summary>
	public static Dictionary<string,List<DialogNodeRes>> Dialogs = new Dictionary<string, List<DialogNodeRes>>();

	public int id;
	public string locID;

	/// <summary>
	/// Empty delegates let these actions be invoked without a null check.
	/// </summary>
	public Action DialogEndAction=delegate {}; 
	public Action DialogNodeAction=delegate {}; 
	public IEnumerator CoroutineAfterAction;
	public string dialogName;

	public string npcID;
	public int side;

	public DialogNodeRes(string dialogName, int id, string locID){
		this.dialogName = dialogName;
		this.id = id;
		this.locID = locID;
		if (!Dialogs.ContainsKey (dialogName)){
			Dialogs.Add(dialogName, new List<DialogNodeRes>(){this});
		}
		else{
			Dialogs[dialogName].Add(this);
		}
	}

	public DialogNodeRes AddNPC(string npcID, int side){
		this.npcID = npcID;
		this.side = side;
		return this;

	}
}
