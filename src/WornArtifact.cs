/// <summary>
/// Base of the artifacts the hero finds and wears in an artifact slot: each is made with the settings they
/// share, its @val0 when it has one, its saved state and its trader's prices (keyed by its class name). Worn by
/// a hero, it does what its Wear says; dropped, its TakeOff undoes that.
/// </summary>
public abstract class WornArtifact : ItemData
{
    /// <summary>
    /// val0, when given, is the value the description shows as @val0.
    /// </summary>
    protected WornArtifact(float? val0)
    {
        id = ToString();
        picID = "item_" + id;
        element = ELEMENT.phys;
        merge = false;
        dungeonItemType = DUNGEONITEMTYPE.artifact;
        dungeonItemUseType = DUNGEONITEMUSETYPE.equipArtifact;
        itemCastType = ITEMCASTTYPE.equip;
        itemstatus = ITEMSTATUS.CanFind;
        if (val0.HasValue)
            valsID.Add("@val0", val0.Value);
        Load();
        TradeItemsData tID = TradeItemsData.TradeData[ToString()];
        sell_value = tID.sellValue;
        buy_value = tID.buyValue;
    }

    public override void InitializeItemData()
    {
        if (ObjectHero.Instance != null)
        {
            hero_holder = ObjectHero.Instance;
            Wear();
        }
    }

    public override void DropItem()
    {
        base.DropItem();
        TakeOff();
    }

    /// <summary>
    /// Run when a hero puts the artifact on; hero_holder is that hero.
    /// </summary>
    protected abstract void Wear();

    /// <summary>
    /// Run on every drop, whether Wear ran or not.
    /// </summary>
    protected abstract void TakeOff();
}
