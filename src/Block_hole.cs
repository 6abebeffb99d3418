/*
 * A block behaviour that adds nothing to the BlockParent hooks.
 */
using UnityEngine;

public class Block_hole : BlockParent {
	
}
