/// <summary>
/// A dungeon's reward that gives the item VampireSuit1.
/// </summary>
public class VampireSuit1GlobalItem : UniqueGlobalItem
{
    public VampireSuit1GlobalItem() : base("VampireSuit1", "item_VampireSuit1") { }
}
