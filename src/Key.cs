/*
 * Collectable dungeon key: one click flies it to the dungeon door and opens the door. The door
 * gets MakeDoorOpenRaw at 0.8 s, while the key is still flying. It gets MakeDoorOpen after the 1 s
 * flight plus a 0.3 s fade, when the key object is destroyed.
 */
using UnityEngine;
using PathologicalGames;

public class Key : ParentObject 
{
	[SerializeField] private Transform key_transform;
	[SerializeField]private GameObject objShadow;
	[SerializeField]private ObjectAnimator anim;

	/// <summary>
	/// Detaches itself so a second click does nothing; the collider is disabled as well.
	/// </summary>
	public override void ClickAction()
	{
		ClickEvent -= this.ClickAction;
		SendKeyToDoor ();
	}

	void SendKeyToDoor()
	{	
		// Needs a LayerOrderManager on the same object.
		LayerOrderManager lom = gameObject.GetComponent<LayerOrderManager> ();
		lom.ChangeLayer (4, -3);

		anim.StopAnims ();
		objShadow.SetActive (false);

		// Makes two full turns (720 degrees) while flying to the door, ending 1 unit lower on z.
		Go.to (key_transform, 1.0f, new GoTweenConfig ().vector3Prop ("position", BlockStart.DungeonDoors.transform.position - new Vector3(0, 0, 1), false).rotation (new Vector3 (0, 0, 720), true).setEaseType (GoEaseType.SineOut).onComplete (CompleteMove));

		Go.Wait (this, 0.8f, delegate(AbstractGoTween obj) {
			BlockStart.DungeonDoors.MakeDoorOpenRaw ();
		});

		PoolManager.Pools ["pool_fx"].Spawn ("efx_pickItem", transform.position, Quaternion.identity);

		SoundManager.PlaySFX ("dungeon_key_collect", false, 0, float.MaxValue, float.MaxValue, default(Vector3), null, SoundDuckingSetting.DoNotDuck, 0f);

		boxCollider.enabled = false;
	}

	void CompleteMove(AbstractGoTween t)
	{
		Go.to (key_transform.GetComponent<tk2dBaseSprite>(), 0.3f, new GoTweenConfig ().colorProp ("color", new Color (0, 0, 0, -1), true).setEaseType (GoEaseType.QuadOut).onComplete (CompleteMoveEnd));
	}

	void CompleteMoveEnd(AbstractGoTween t)
	{
		BlockStart.DungeonDoors.MakeDoorOpen ();
		Destroy (gameObject);
	}
}
