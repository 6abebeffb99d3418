/// <summary>
/// used for recepies items
/// </summary>
public class ReceipPrice
{
    #region Fields

    public string id;
    public int amount;

    #endregion

    #region Constructor

    /// <summary>
    /// Pairs an item id with the amount a recipe needs.
    /// </summary>
    public ReceipPrice(string id, int amount)
    {
        this.id = id;
        this.amount = amount;
    }

    #endregion
}
