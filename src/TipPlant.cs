/*
 * Fills a tip menu about a random enemy and then removes that enemy. It picks one enemy without an
 * Archer component, puts the first '#'-separated part of its localized name into the event text,
 * then colours and commits that text. Finally it destroys the monster and resets its block.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using I2.Loc;

public class TipPlant : Menu_base
{
	[SerializeField]
	private tk2dTextMesh tmesh_descr;
   
    protected override void INI(Hashtable h)
    {
        List<ObjectMonster> monstersList = ObjectMonster.AllMonsterList.FindAll((_m) => { return (_m.monsterType == MONSTERTYPE.enemy && _m.GetComponent<Archer>() == null); });

        base.INI(h);
        ObjectMonster creatureObj = monstersList.GetRandomFromList2();

        // Localized enemy entries can hold several names separated by '#'; only the first is used.
        string[] monsterNames = ScriptLocalization.Get("enemies/" + creatureObj.ObjectData.creature_id).Split(new char[] { '#' });

        string monsterName = monsterNames[0];
 
		string textFromFile = ScriptLocalization.Get("descr/descr_mansionPlantEvent");

        string textParsed = textFromFile.Replace("@monster", monsterName);
        string coloredText = ExtensionMethods.ReturnStringColored(textParsed, HEXCOLORBASE.lightMonochrome);
        tmesh_descr.text = coloredText;
        tmesh_descr.maxChars = tmesh_descr.text.Length;
        tmesh_descr.Commit();

        // The parent block is read before the monster is destroyed. The block is then made empty
        // with no status and unhooked from the monster's open event.
        Block parentBlock = creatureObj.GetComponent<ParentObject>().parent;

        creatureObj.GetDestroyed(creatureObj);
        ObjectCore.GetDestroyedGlobal(creatureObj);
        creatureObj.RemoveCreature();
        parentBlock.BLOCKTYPE = DUNGEONBLOCKTYPE.empty;
        parentBlock.BlockStatus = Block.BLOCKSTATUS.none;
        parentBlock.BlockOpenEvent -= creatureObj.OpenEvent;
    }
}
