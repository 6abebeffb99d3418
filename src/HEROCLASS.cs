/// <summary>
/// Values 0..5 in this order: menus cast loop indices to HEROCLASS.
/// </summary>
public enum HEROCLASS
{
	Paladin,
	Vampire,
	Witch,
	Bard,
	Demoness,
	Werewolf
}
