/*
 * Declares a menu type that adds nothing to Menu_base.
 */
using UnityEngine;

public class Menu_LevelUp : Menu_base
{
}
