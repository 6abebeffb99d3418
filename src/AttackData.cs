/*
 * Event argument payloads for EventArgs-typed handlers: an attack's raw damage, element, crit
 * chance, modifier list and optional attacker; a single numeric value for items; and a layer ID
 * with a depth.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class AttackData : EventArgs
{
    public float rawDamage;
    public float critChance;
    public ELEMENT element;

    public List<MODIFIERTYPE> modifierType;

    public ObjectCore Attacker;
    

    public AttackData (float rawDamage, ELEMENT element, float critChance, List<MODIFIERTYPE> mods, ObjectCore Attacker = null) {
        this.rawDamage = rawDamage;
        this.element = element;
        this.critChance = critChance;
        // The caller's list is stored by reference, so later changes to that list show up here.
        this.modifierType = mods;
        this.Attacker = Attacker;
    }
}

public class MiscItemData : EventArgs {
    public float rawValue;
	public MiscItemData (float rawValue) {
		this.rawValue = rawValue;
	}

}

public class ChangeLayerData : EventArgs {
    public int layerID;
    public int layerDepth;
    public ChangeLayerData(int layerID, int layerDepth) {
        this.layerDepth = layerDepth;
        this.layerID = layerID;
    }
}
