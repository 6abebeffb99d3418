/// <summary>
/// A dungeon's reward that gives the item BardSuit1.
/// </summary>
public class BardSuit1GlobalItem : UniqueGlobalItem
{
    public BardSuit1GlobalItem() : base("BardSuit1", "item_BardSuit1") { }
}
