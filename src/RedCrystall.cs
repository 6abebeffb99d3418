/// <summary>
/// The red crystal, the green one's twin for health: each one granted (achievement rewards, the
/// blacksmith's lucky strike, the gambler's chest) adds one point to the HP vital as a buff and
/// counts in redCrystals, which also raises the hero's HP in later runs.
/// </summary>
public class RedCrystall : ItemData {

    public RedCrystall() {
        id = "RedCrystall";
        picID = "item_redCrystal";
        dungeonItemType = DUNGEONITEMTYPE.instantEffect;
        dungeonItemUseType = DUNGEONITEMUSETYPE.global;
        itemCastType = ITEMCASTTYPE.noCast;
        merge = true;
        Load();
        GlobalAction += AddEffect;
        shopChance = 0;
    }

    void AddEffect() {
        ObjectHero.Instance.ReturnVital("HP").AddBuff(new VitalBuff(1));
        DataController.CurrentData.gameStatistics.data.redCrystals++;
        GameController.Instance.spoilItemsID.Add(AdvanceSingleton<GlobalController>.Instance.ReturnNewItem("RedCrystall"));
    }
}
