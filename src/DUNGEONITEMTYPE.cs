/// <summary>
/// Item kinds: shields set leftHand, blue mushrooms consumable, crafting materials nonusable.
/// </summary>
public enum DUNGEONITEMTYPE
{
	weapon,
	armor,
	leftHand,
	artifact,
	consumable,
	instantEffect,
	nonusable,
	showArtifact
}
