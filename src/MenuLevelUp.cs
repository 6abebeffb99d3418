/*
 * Empty menu type that adds nothing to Menu_base's behaviour.
 */
using UnityEngine;

public class MenuLevelUp : Menu_base {
	
}
