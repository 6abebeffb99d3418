/*
 * Dungeon reward chest whose description and coin payout depend on the current dungeon's world
 * type. Picking it up shrinks the item and adds gold. It also raises the coin events, opens the
 * boss portal, marks the game finished and saves progress.
 */
using UnityEngine;
using PathologicalGames;

public class DungeonTreasureItem:RawGameItem
{

	public DungeonTreasureItem ()
	{
		itemName="DungeonTreasureItem";
		spriteID="item_SmallChestReward";
		// The check keeps a second instance from adding a duplicate key to the shared item table.
		if(!RawGameItem.allItems.ContainsKey("DungeonTreasureItem"))
			RawGameItem.allItems.Add("DungeonTreasureItem",this);
	}
	public override string[] ReturnDescription(HEXCOLORBASE hexColor)
	{
        string itemShortName = "DungeonTreasureItem";
        // The checks run in order, and a later match overrides an earlier one. Forest uses the Med
        // text and desert uses the Big text.
        if (GameController.Instance.dungeonLevel.worldType == default(WORLDTYPE))
        {
            itemShortName = "DungeonTreasureItem";
        }
        if(GameController.Instance.dungeonLevel.worldType==WORLDTYPE.forest)
        {
            itemShortName = "DungeonTreasureItemMed";
        }
        if (GameController.Instance.dungeonLevel.worldType == WORLDTYPE.desert)
        {
            itemShortName = "DungeonTreasureItemBig";
        }
		string[] desc;
        desc=I2.Loc.ScriptLocalization.Get("items/"+ itemShortName).Split(new char[]{'#'});
		desc[1]=desc[1].ReturnStringColored(hexColor);
		return desc;
	}

	public override void GetItem (Transform _itemTransform,System.Action _event)
	{	
        Go.to(_itemTransform,0.5f,new GoTweenConfig().scale(0).setEaseType(GoEaseType.BackIn));
           
		GameController.Instance.GatherItemEvent.Invoke("GoldCoin");
        // Covers world types that match no check below. The default world gives 75, forest gives
        // 100 and desert gives 150; for example, desert adds 150 gold.
        int coinVal = 50;
        if (GameController.Instance.dungeonLevel.worldType == default(WORLDTYPE))
        {
            coinVal = 75;
        }
        if (GameController.Instance.dungeonLevel.worldType == WORLDTYPE.forest)
        {
            coinVal = 100;
        }
        if (GameController.Instance.dungeonLevel.worldType == WORLDTYPE.desert)
        {
            coinVal = 150;
        }

        ObjectHero.Instance.Gold_VALUE += coinVal;
        GameController.Instance.GetCoinsEvent.Invoke(coinVal);

        BossController.Instance.AddPortalEvent();
		// The game is flagged finished before the boss progress save, so the save sees the
		// finished state.
		GameController.Instance.isGameFinished=true;
		AdvanceSingleton<GlobalController>.Instance.LevelSaveController.SaveGameProgressBoss();
		GameStatics.Save();
	}

}
