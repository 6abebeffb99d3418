/// <summary>
/// Slots an equipped item can occupy, from the backpack to the relic.
/// </summary>
public enum EQUIPTYPE
{
	Backpack,
	RightHand,
	LeftHand,
	Armor,
	Relic
}
