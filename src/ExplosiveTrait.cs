using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Explosive trait: the monster blows up when it dies, and the blast hits the hero with its AT as
/// fire damage that cannot be dodged.
/// </summary>
public class ExplosiveTrait : Skill
{
	void Awake()
	{
		GetParentCreature();
		ParentCreature.GetDestroyed += Explode;
	}

	void Explode(ObjectCore c)
	{
		// Creatures whose special abilities are blocked do not explode.
		if (!c.AllowSpecialAbilities())
			return;
		Controller.Instance.ViewEvent(CONTROLLERSTATE.SpawnViewObj, new GenericSpawnArgs("Bomb_Fire", string.Empty, c.CenterPointTransform.position, Quaternion.identity));
		ObjectHero.Instance.RecieveDamageWithoutMissAction(new AttackData(c.TakeRawDamage(), ELEMENT.fire, 0, new List<MODIFIERTYPE>() { MODIFIERTYPE.Bomb }, c));
	}
}
