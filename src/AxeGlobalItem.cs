/// <summary>
/// A dungeon's reward that gives the item Axe.
/// </summary>
public class AxeGlobalItem : UniqueGlobalItem
{
    public AxeGlobalItem() : base("Axe", "item_Axe") { }
}
