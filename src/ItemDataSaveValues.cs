/// <summary>
/// used only when creating a new itemdata
/// </summary>
public class ItemDataSaveValues
{
    #region Fields

    /// <summary>
    /// Starting status that is handed over together with the three flags below.
    /// </summary>
    public ITEMSTATUS itemstatus;
    public bool isDiscovered;
    public bool isSelected;
    public bool isRecipeFound;

    #endregion

    #region Constructor

    /// <summary>
    /// Copies the four given values into public fields without checking them, and the fields stay
    /// writable after construction.
    /// </summary>
    public ItemDataSaveValues(ITEMSTATUS itemstatus, bool isDiscovered, bool isSelected, bool isRecipeFound)
    {
        this.itemstatus = itemstatus;
        this.isDiscovered = isDiscovered;
        this.isSelected = isSelected;
        this.isRecipeFound = isRecipeFound;
    }

    #endregion
}
