using System.Collections.Generic;

/// <summary>
/// Spiked left-hand shield: blocks one point of each physical hit and strikes back one point at a
/// creature that hits the hero with its weapon; 15 durability, losing one point each battle turn,
/// and dropped when worn out.
/// </summary>
public class ShieldSpike : BlockShield
{
	float spikeDamage = 1f;

	public ShieldSpike() : base("ShieldSpike", "item_ShieldSpike", 15, "PHYSBLOCK")
	{
		valsID.Add("@val0", spikeDamage);
	}

	public override void InitializeItemData()
	{
		base.InitializeItemData();
		ObjectHero.Instance.RecieveDamageActionEnd += Spikes;
	}

	void Spikes(AttackData args)
	{
		if (args.Attacker == null || !args.modifierType.Contains(MODIFIERTYPE.Weapon))
			return;
		args.Attacker.RecieveDamageAction(new AttackData(spikeDamage, ELEMENT.phys, 0f, new List<MODIFIERTYPE>() { MODIFIERTYPE.none }, null));
	}

	public override void DropItem()
	{
		base.DropItem();
		ObjectHero.Instance.RecieveDamageActionEnd -= Spikes;
	}
}
