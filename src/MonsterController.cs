using UnityEngine;
using ES2Internal;
using MonsterLoveWorld;

public  partial class MonsterController : ObjectController {

	/// <summary>
	/// Idle animation step returning whether it ran.
	/// </summary>
	private delegate bool IdleAnimCallBack();
}
