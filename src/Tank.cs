using UnityEngine;

/// <summary>
/// Tank trait: the monster has half its HP again, rounded up (10 HP becomes 15).
/// </summary>
public class Tank : Skill
{
	void Awake()
	{
		GetParentCreature();
		float baseHP = ParentCreature.ReturnObjectData().VitalParameteres.Params["HP"].BaseValue;
		ParentCreature.HPBuffHandler(Mathf.Ceil(baseHP * 0.5f), "Tank", ObjectCore.BUFFHANDLER.add);
	}
}
