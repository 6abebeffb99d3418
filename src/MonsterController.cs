/*
 * Adds a private bool-returning delegate type to the partial MonsterController class.
 */
using UnityEngine;

public  partial class MonsterController : ObjectController {

	private delegate bool IdleAnimCallBack();
}
