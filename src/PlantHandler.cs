using UnityEngine;
using PathologicalGames;
using I2.Loc;

/// <summary>
/// The mansion plant's attack, spawned from pool_fx over the screen: it eats the monster it is
/// given, says so, and goes back to the pool.
/// </summary>
public class PlantHandler : MonoBehaviour
{
	public void INIHAND(ObjectMonster m)
	{
		// The monster is eaten 0.5 s in, while the plant is on screen; the plant leaves at 1.5 s.
		Go.Wait(this, 0.5f, delegate(AbstractGoTween obj) {
			if (m != null)
				EatMonster(m);
		});
		Go.Wait(this, 1.5f, delegate(AbstractGoTween obj) {
			PoolManager.Pools["pool_fx"].Despawn(transform);
		});
	}

	/// <summary>
	/// Removes the monster as TipPlant does, leaving its block empty, and shows the eaten text over
	/// it.
	/// </summary>
	void EatMonster(ObjectMonster m)
	{
		string monsterName = ScriptLocalization.Get("enemies/" + m.ObjectData.creature_id).Split(new char[] { '#' })[0];
		string text = ScriptLocalization.Get("descr/descr_mansionPlantEvent").Replace("@monster", monsterName);
		Controller.Instance.ViewEvent(CONTROLLERSTATE.ShowText, new ShowTextArgs(text, m.transform.position + new Vector3(0, 100, 0), TEXTCOLORTYPE.green, "EffectText", gameObject));

		Block parentBlock = m.GetComponent<ParentObject>().parent;

		m.GetDestroyed(m);
		ObjectCore.GetDestroyedGlobal(m);
		m.RemoveCreature();
		parentBlock.BLOCKTYPE = DUNGEONBLOCKTYPE.empty;
		parentBlock.BlockStatus = Block.BLOCKSTATUS.none;
		parentBlock.BlockOpenEvent -= m.OpenEvent;
	}
}
