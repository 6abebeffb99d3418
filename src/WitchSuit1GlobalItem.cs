/// <summary>
/// A dungeon's reward that gives the item WitchSuit1.
/// </summary>
public class WitchSuit1GlobalItem : UniqueGlobalItem
{
    public WitchSuit1GlobalItem() : base("WitchSuit1", "item_WitchSuit1") { }
}
