/*
 * Declares a Creature subtype that adds no members of its own.
 */
using UnityEngine;

public class Monster : Creature
{
    
}
