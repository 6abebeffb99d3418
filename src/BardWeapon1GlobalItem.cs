/// <summary>
/// A dungeon's reward that gives the item BardWeapon1.
/// </summary>
public class BardWeapon1GlobalItem : UniqueGlobalItem
{
    public BardWeapon1GlobalItem() : base("BardWeapon1", "item_BardWeapon1") { }
}
