using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Items monsters leave: a normal monster slain on its opened block may leave an elemental stone (the level adds the
// "ElementalStone" entry to SpawnLootCreatureBehaviour's loot as the block opens; the test monster's editor list holds
// it instead). The stone left is the one of the monster's damage element, on a "block_item" (BlockItemBehaviour) that a
// tap sends to the bag.
public class ItemDropsTests
{
	[Fact]
	public void SlainFireMonsterLeavesAFireStoneThatATapPutsInTheBag()
	{
		Host.Fresh();
		Arena arena = new Arena();
		GameObject item = Dungeon.Prefab("block_item");
		BlockItemBehaviour block = item.AddComponent<BlockItemBehaviour>();
		tk2dSprite sprite = Host.Child<tk2dSprite>(item, "sprite");
		Host.Set(block, "sprite", sprite);
		Host.Set(block, "sprite_shadow", Host.Child<tk2dSprite>(item, "shadow"));
		Host.Set(item.AddComponent<LayerOrderManager>(), "spriteList", new List<Renderer> { sprite.renderer });
		item.AddComponent<BoxCollider>();
		Host.Prefab(item);
		// The stones' tip was shown in an earlier run.
		DataController.CurrentData.SetGameState("tip_elementalStones", true);
		ObjectMonster monster = arena.Monster("Imp", 1, 1, setup: d => d.damageElement = ELEMENT.fire);
		Host.Set(monster.GetComponent<SpawnLootCreatureBehaviour>(), "NormalLoot",
			new List<SpawnLootContainer> { new SpawnLootContainer("block_item", "ElementalStone", 100) });

		arena.Open();
		for (int i = 0; i < 10 && !monster.ObjectData.isKilled; i++)
			arena.Strike(monster);
		Assert.True(Host.RunUntil(() => arena.home.childObject is BlockItemBehaviour, 3f));
		Assert.Equal(DUNGEONBLOCKTYPE.misc, arena.home.BLOCKTYPE);

		arena.home.childObject.ClickEvent();
		Host.RunUntil(() => false, 1.5f);
		Assert.Equal("StoneFire", arena.dungeon.slots[0].item.id);
		Assert.Equal("item_Stone_Fire", arena.dungeon.slots[0].item.picID);
		Assert.Equal(DUNGEONBLOCKTYPE.empty, arena.home.BLOCKTYPE);
		Assert.Empty(Engine.Exceptions);
	}
}
