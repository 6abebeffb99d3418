/*
 * Declares no members of its own; everything comes from the Creature base class.
 */
using UnityEngine;

public class Hero : Creature
{
}
