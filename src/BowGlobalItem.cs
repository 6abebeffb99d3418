/// <summary>
/// A dungeon's reward that gives the item Bow.
/// </summary>
public class BowGlobalItem : UniqueGlobalItem
{
    public BowGlobalItem() : base("Bow", "item_Bow") { }
}
