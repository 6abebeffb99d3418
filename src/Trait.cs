/*
 * A monster trait described by a name, a TRAITTYPE and an action callback, together with static
 * registries. TRAITIDLIST holds the trait names as strings. Both named constructors append the new
 * trait to TraitsList and add it to traitsDictionary under its Name, so a repeated name throws.
 * The enum-based constructor also stores the callback in Action.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Trait {
    public string Name;
    public static string[] TRAITIDLIST = new string[] {"None", "Bloodless", "Dodger", "Tank", "Terrifying", "Greedy", "Archer", "Explosive", "Barricade", "Immune", "Bite",
        "Necromancer", "Cannibalism", "Antimage", "Spiked", "ManaEater", "Spurt", "Shaman", "Healer", "Trapper", "Rage", "Agression", "Bloodhunger", "Contrattacker", "Windfury", "Stealth",
        "VitalPower", "Sniper", "DeathMark", "Clumsy", "Taunt", "SpellEater", "Thief", "MotherEarth", "Scout", "Piercing", "Miasma"};

    public static Dictionary<string, Trait> traitsDictionary = new Dictionary<string, Trait>();

    public TRAITTYPE trait_type;
    public static List<Trait> TraitsList = new List<Trait>();
    public TRAITNAMES trait_name;
    public MonsterObjectCallback Action;

    public Trait(string Name, MonsterObjectCallback StartAction, TRAITTYPE trait_type) {
        this.Name = Name;
        this.trait_type = trait_type;
        TraitsList.Add(this);
        Trait.traitsDictionary.Add(Name, this);
    }

    public Trait(TRAITNAMES traitName, MonsterObjectCallback Action, TRAITTYPE trait_type) {
        this.trait_name = traitName;
        // The dictionary key is the enum member's name as returned by ToString.
        this.Name = traitName.ToString();
        this.trait_type = trait_type;
        // The list append runs before the dictionary add, so a repeated name still leaves the
        // trait in TraitsList even though the constructor throws.
        TraitsList.Add(this);
        Trait.traitsDictionary.Add(Name, this);
        this.Action = Action;
    }

    /// <summary>
    /// The parameterless constructor registers nothing and leaves every field at its default.
    /// </summary>
    public Trait() {}
}
