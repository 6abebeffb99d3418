/// <summary>
/// A dungeon's reward that gives the item WitchWeapon1.
/// </summary>
public class WitchWeapon1GlobalItem : UniqueGlobalItem
{
    public WitchWeapon1GlobalItem() : base("WitchWeapon1", "item_WitchWeapon1") { }
}
