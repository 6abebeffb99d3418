using System;
using System.Collections.Generic;
using I2.Loc;
using PathologicalGames;
using UnityEngine;
using Xunit;

public class ItemsTests
{
	[Fact]
	public void FoundPotionStacksInTheBagAndDrinkingItHealsTheHero()
	{
		Host.Fresh();
		Dungeon run = new Dungeon(HEROCLASS.Paladin);
		ObjectHero hero = ObjectHero.Instance;
		hero.HP_VAL = 5;
		float hp = hero.HP_VAL;

		GameController.Instance.TryAddItemToInvetory("HealPotionAlchemist");
		GameController.Instance.TryAddItemToInvetory("HealPotionAlchemist");
		Host.RunUntil(() => false, 1.5f);
		Assert.Empty(Engine.Exceptions);
		Assert.Equal(2, run.slots[0].amount);

		Messenger.Broadcast("event_openItems");
		Messenger.Broadcast("useEvent_Item0");
		Messenger.Broadcast("event_useItem");
		Host.RunUntil(() => false, 1.5f);
		Assert.Empty(Engine.Exceptions);
		Assert.Equal(hp + 20, hero.HP_VAL);
		Assert.Equal(1, run.slots[0].amount);
	}
}
