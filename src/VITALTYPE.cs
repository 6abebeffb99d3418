/// <summary>
/// Item vital flags; each name is also the key of the vital (ToString).
/// </summary>
[System.Flags]
public enum VITALTYPE
{
	HP = 1 << 0,
	AT = 1 << 1,
	SH = 1 << 2,
	CRIT = 1 << 3,
	MAGICRESIST = 1 << 4,
	DURABILITY = 1 << 5,
	CRITRATE = 1 << 6,
	HPTAVERNRESTORE = 1 << 7,
	ACCURACY = 1 << 8,
	EXTRACRITCHANCE = 1 << 9,
	BASH = 1 << 10,
	DivineIntervention = 1 << 11,
	Wisdom = 1 << 12,
	FireDamageExpert = 1 << 13,
	Preemptive = 1 << 14,
	Dodge = 1 << 15,
	MissleReflect = 1 << 16,
	Block = 1 << 17,
	Counterblow = 1 << 18,
	PassiveDamage = 1 << 19,
	PhysDamageBonus = 1 << 20,
	MagicDamageBonus = 1 << 21,
	UndeadDamageBonus = 1 << 22,
	GreenskinDamageBonus = 1 << 23,
	SandskinDamageBonus = 1 << 24,
	GoldBonus = 1 << 25,
	DEBUFFRESIST = 1 << 26,
	CritRate = 1 << 27
}
