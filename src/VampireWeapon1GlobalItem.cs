/// <summary>
/// A dungeon's reward that gives the item VampireWeapon1.
/// </summary>
public class VampireWeapon1GlobalItem : UniqueGlobalItem
{
    public VampireWeapon1GlobalItem() : base("VampireWeapon1", "item_VampireWeapon1") { }
}
