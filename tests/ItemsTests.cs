using System.Collections.Generic;
using System.Linq;
using PathologicalGames;
using UnityEngine;
using Xunit;

// The hero's bag in a dungeon run: items found go to its slots, are described, used, equipped, worn out and salvaged.
// The bag's buttons broadcast their action ids (Button_listener): "event_openItems", "useEvent_Item<slot>",
// "event_useItem", "event_DropItem".
public class ItemsTests
{
	static void Wait(float seconds)
	{
		Host.RunUntil(() => false, seconds);
	}

	static void Choose(Dungeon run, ButtonGameItem slot)
	{
		Messenger.Broadcast("event_openItems");
		int id = run.slots.IndexOf(slot);
		Messenger.Broadcast("useEvent_Item" + (id >= 0 ? id : 6 + run.equip.IndexOf(slot)));
	}

	[Fact]
	public void FoundPotionsStackAreDescribedAndDrinkingOneHealsTheHero()
	{
		Host.Fresh();
		Dungeon run = new Dungeon(HEROCLASS.Paladin);
		ObjectHero hero = ObjectHero.Instance;
		hero.HP_VAL = 5;

		GameController.Instance.TryAddItemToInvetory("HealPotionAlchemist");
		GameController.Instance.TryAddItemToInvetory("HealPotionAlchemist");
		Wait(1.5f);
		Assert.Equal(2, run.slots[0].amount);
		Assert.Null(run.slots[1].item);
		// The first find opens the new item tip with the item's description.
		Assert.Equal("Alchemist's Potion", run.tipTitle.text);
		Assert.Equal("Restores ^CFFFFFFFF20^CFFFFFFFF health.", run.tipText.text);

		Choose(run, run.slots[0]);
		Assert.Equal("Alchemist's Potion", run.title.text);
		Assert.Equal("Restores ^C73FF00FF20^CFFFFFFFF health.", run.text.text);
		Messenger.Broadcast("event_useItem");
		Wait(1.5f);

		Assert.Empty(Engine.Exceptions);
		Assert.Equal(25, hero.HP_VAL);
		Assert.Equal(1, run.slots[0].amount);
		Assert.Equal("HealPotionAlchemist", run.slots[0].item.id);
	}

	// Equipping an artifact puts it in the relic slot and gives its bonus; a second artifact takes the place of
	// the first, which is dropped with its bonus. A left-hand item swaps places with the one held.
	[Fact]
	public void EquippedItemsTakeTheirSlotAndGiveTheirBonusUntilReplaced()
	{
		Host.Fresh();
		Dungeon run = new Dungeon(HEROCLASS.Paladin);
		Vital crit = ObjectHero.Instance.ReturnVital("CRIT"), dodge = ObjectHero.Instance.ReturnVital("Dodge");
		float baseCrit = crit.CurrentValue, baseDodge = dodge.CurrentValue;
		ButtonGameItem relic = run.equip.Find(s => s.equipType == EQUIPTYPE.Relic);
		ButtonGameItem left = run.equip.Find(s => s.equipType == EQUIPTYPE.LeftHand);

		GameController.Instance.TryAddItemToInvetory("Medallion");
		GameController.Instance.TryAddItemToInvetory("MisticCape");
		Choose(run, run.slots[0]);
		Messenger.Broadcast("event_useItem");
		Wait(0.5f);
		Assert.Equal("Medallion", relic.item.id);
		Assert.Null(run.slots[0].item);
		Assert.Equal(baseCrit + 10, crit.CurrentValue);

		Choose(run, run.slots[1]);
		Messenger.Broadcast("event_useItem");
		Wait(0.5f);
		Assert.Equal("MisticCape", relic.item.id);
		Assert.Same(relic, relic.item.btnItem);
		Assert.Equal(baseCrit, crit.CurrentValue);
		Assert.Equal(baseDodge + 20, dodge.CurrentValue);
		Assert.DoesNotContain(run.slots, s => s.item != null);

		GameController.Instance.TryAddItemToInvetory("IronShield");
		GameController.Instance.TryAddItemToInvetory("MagicWand");
		Choose(run, run.slots[0]);
		Messenger.Broadcast("event_useItem");
		Choose(run, run.slots[1]);
		Messenger.Broadcast("event_useItem");
		Wait(0.5f);
		Assert.Equal("MagicWand", left.item.id);
		Assert.Equal("IronShield", run.slots[1].item.id);
		Assert.Empty(Engine.Exceptions);
	}

	// A worn shield loses a point each battle turn, which its title shows, and leaves the hand at 0 with its block.
	[Fact]
	public void ShieldWearsOutTurnByTurnAndLeavesTheHand()
	{
		Host.Fresh();
		Dungeon run = new Dungeon(HEROCLASS.Paladin);
		ButtonGameItem left = run.equip.Find(s => s.equipType == EQUIPTYPE.LeftHand);
		Vital block = ObjectHero.Instance.ReturnVital("PHYSBLOCK");
		GameController.Instance.TryAddItemToInvetory("IronShield");
		Choose(run, run.slots[0]);
		Messenger.Broadcast("event_useItem");
		Assert.Equal(1, block.CurrentValue);

		GameController.BattleTurnEvent();
		Choose(run, left);
		Assert.Equal("Iron Shield [ Big item ] [ Durability: 19/20 ]", run.title.text);
		for (int i = 0; i < 19; i++)
			GameController.BattleTurnEvent();
		Assert.Null(left.item);
		Assert.Equal(0, block.CurrentValue);
		GameController.BattleTurnEvent();
		Assert.Empty(Engine.Exceptions);
	}

	// The sack gives 4, 5 or 6 open slots; items that merge share a slot, big ones take one each, and with no
	// place left a found item is not taken.
	[Theory]
	[InlineData(SACKTYPE.small, 4)]
	[InlineData(SACKTYPE.medium, 5)]
	[InlineData(SACKTYPE.big, 6)]
	public void SackSizeLimitsTheSlotsAndOnlyMergingItemsStack(SACKTYPE sack, int open)
	{
		Host.Fresh();
		Dungeon run = new Dungeon(HEROCLASS.Paladin, sack);
		for (int i = 0; i < 3; i++)
			GameController.Instance.TryAddItemToInvetory("Amber");
		for (int i = 0; i < 6; i++)
			GameController.Instance.TryAddItemToInvetory("Bucket");

		Assert.Equal(3, run.slots[0].amount);
		Assert.Equal(open - 1, run.slots.FindAll(s => s.item != null && s.item.id == "Bucket").Count);
		Assert.All(run.slots.GetRange(open, 6 - open), s => Assert.Null(s.item));
		Assert.Null(run.bag.checkPossiblePlaceForItem(GlobalController.Instance.ReturnNewItem("LuckyCoin")));
		Assert.NotNull(run.bag.checkPossiblePlaceForItem(GlobalController.Instance.ReturnNewItem("Amber")));
	}

	// Only what can be salvaged shows the salvage button; salvaging takes one item from its slot and, once its
	// spark reaches the bar, charges it (0.2 for an item that stacks) and shows the charging tip the first time.
	[Fact]
	public void SalvagingTakesOneItemAndChargesTheBar()
	{
		Host.Fresh();
		Dungeon run = new Dungeon(HEROCLASS.Paladin);
		GameController.Instance.TryAddItemToInvetory("Amber");
		GameController.Instance.TryAddItemToInvetory("Amber");
		GameController.Instance.TryAddItemToInvetory("Bucket");
		GameObject salvage = run.bag.buttons[1].gameObject;
		Choose(run, run.slots[1]);
		Wait(0.3f);
		Assert.False(salvage.activeSelf);
		Choose(run, run.slots[0]);
		Wait(0.3f);
		Assert.True(salvage.activeSelf);

		Messenger.Broadcast("event_DropItem");
		Assert.True(run.bag.isButtonBlocked && run.book.isButtonBlocked);
		Wait(3.5f);
		Assert.Equal(1, run.slots[0].amount);
		Assert.Equal(0.2f, run.bar.chargeValue, 3);
		Assert.True(DataController.CurrentData.GetGameState("tip_charging"));
		Assert.False(run.bag.isButtonBlocked || run.book.isButtonBlocked);
		Assert.Empty(Engine.Exceptions);
	}

	// A bomb is thrown at the monster tapped after choosing it: the monster takes its shock damage and is shocked at
	// once, and the bomb is spent. A lucky coin is refused by a monster that is not greedy, and stays in the bag.
	// The bag's target pick takes the press; held past a click's 0.35 s, the press is no attack on the monster.
	static void Target(GameObject target)
	{
		Engine.Frame();
		Input.mousePosition = Camera.main.WorldToScreenPoint(target.transform.position);
		Input.SetMouseButton(0, true);
		Wait(0.4f);
		Input.SetMouseButton(0, false);
		Wait(1f);
	}

	[Fact]
	public void ThrownBombHitsTheTappedMonsterAndACoinOnlyBribesTheGreedy()
	{
		Host.Fresh();
		GameObject bombFx = Dungeon.Prefab("Bomb_electro");
		Engine.SetResource("Bomb_electro", bombFx);
		Arena arena = new Arena();
		Dungeon run = arena.dungeon;
		ObjectMonster m = arena.Monster("Zombie", 10, 1);
		// Monster prefabs lie on the "creature" layer, the one the bag's target pick looks at.
		m.gameObject.layer = LayerMask.NameToLayer("creature");
		arena.Open();
		GameController.Instance.TryAddItemToInvetory("BombShock");
		GameController.Instance.TryAddItemToInvetory("LuckyCoin");
		Wait(1.5f);

		Choose(run, run.slots[0]);
		Messenger.Broadcast("event_useItem");
		Target(m.gameObject);
		Assert.Equal(9, m.HP_VALUE);
		Assert.Contains(MODIFIERTYPE.Shock, m.ReturnObjectData().EffectStatusList);
		Assert.Null(run.slots[0].item);

		Choose(run, run.slots[1]);
		Messenger.Broadcast("event_useItem");
		Target(m.gameObject);
		Assert.Equal(1, run.slots[1].amount);
		Assert.DoesNotContain(MODIFIERTYPE.GotLuckyCoin, m.ReturnObjectData().EffectStatusList);
		Assert.Empty(Engine.Exceptions);
	}

	// A locked artifact is unlocked by its deed counted through the run (hooked as the run starts): the neutral
	// mask by the 60th change of morale, after which it stops counting.
	[Fact]
	public void ArtifactUnlocksAtItsCountOfDeeds()
	{
		Host.Fresh();
		Dungeon run = new Dungeon(HEROCLASS.Paladin);
		ItemDataDescription mask = DataController.CurrentData.gameStatistics.data.GetItemsData().Find(d => d.id == "NeutralMask");
		ItemDataDescriptionManager.Instance.RegiesterConditions();
		for (int i = 0; i < 59; i++)
			run.hero.ChangeMorale(i % 2 == 0 ? 1 : -1);
		Assert.False(mask.isAvailable);
		run.hero.ChangeMorale(1);
		Assert.True(mask.isAvailable);
		run.hero.ChangeMorale(1);
		Assert.Equal(60, mask.progress);

		// A count that goes up in steps unlocks once a step reaches or passes its mark: 1000 coins spent, 300 at a time.
		ItemDataDescription discount = DataController.CurrentData.gameStatistics.data.GetItemsData().Find(d => d.id == "Discount");
		run.hero.Gold_VALUE = 2000;
		for (int i = 0; i < 3; i++)
			run.hero.Gold_VALUE -= 300;
		Assert.False(discount.isAvailable);
		run.hero.Gold_VALUE -= 300;
		Assert.Equal(1200, discount.progress);
		Assert.True(discount.isAvailable);

		// The mystic cape counts the health lost, not the health healed.
		ItemDataDescription cape = DataController.CurrentData.gameStatistics.data.GetItemsData().Find(d => d.id == "MisticCape");
		run.hero.HP_VAL -= 5;
		run.hero.HP_VAL += 3;
		Assert.Equal(5, cape.progress);
	}

	// The bag's craft button opens the cauldron menu (its "Menus" prefab: the hero's copy, a price plate per ingredient,
	// the shock bomb's recipe slot on the "shopItem" layer). A tap on the found recipe shows what the bag holds of each
	// ingredient; brewing takes them and the bomb lands in the bag.
	[Fact]
	public void CraftingARecipeTakesItsIngredientsAndPutsTheProductInTheBag()
	{
		Host.Fresh();
		Dungeon run = new Dungeon(HEROCLASS.Paladin);
		Host.DialogBlob();
		Host.HeroPrefab(DataController.CurrentData.current_hero.loadResourceID);
		new GameObject("DungeonObjectManager").AddComponent<DungeonObjectManager>();
		GameObject cam = new GameObject("Main Camera") { tag = "MainCamera" };
		cam.transform.position = new Vector3(0, 0, -100);
		cam.AddComponent<Camera>().orthographicSize = 400;

		MenuCraft menu = Dungeon.Menu<MenuCraft>("MenuCraft");
		GameObject root = menu.gameObject;
		foreach (string f in new[] { "npcTransformPosition", "CauldronTransform", "tr_selecter", "tr_buttonCraft" })
			Host.Set(menu, f, Host.Child<Transform>(root, f));
		foreach (string f in new[] { "tMesh_description", "tMesh_leib", "tmesh_tutor" })
			Host.Set(menu, f, Host.Child<tk2dTextMesh>(root, f));
		List<CraftPriceLeib> prices = new List<CraftPriceLeib>();
		for (int i = 0; i < 2; i++)
		{
			CraftPriceLeib price = Host.Child<CraftPriceLeib>(root, "price" + i);
			Host.Set(price, "tmesh_number", Host.Child<tk2dTextMesh>(price.gameObject, "number"));
			Host.Set(price, "spr_icon", Host.Child<tk2dSprite>(price.gameObject, "icon"));
			prices.Add(price);
		}
		Host.Set(menu, "CraftPriceItemList", prices);
		ItemReceip recipe = Host.Child<ItemReceip>(root, "recipe_shockBomb");
		recipe.gameObject.layer = LayerMask.NameToLayer("shopItem");
		Host.Set(recipe, "itemID", "BombShock");
		Host.Set(recipe, "receipID", "craftRecipe_shockBomb");
		Host.Set(recipe, "spr_icon", Host.Child<tk2dSprite>(recipe.gameObject, "icon"));
		Host.Set(recipe, "tMesh_amount", Host.Child<tk2dTextMesh>(recipe.gameObject, "amount"));
		Host.Set(recipe, "obj_unknown", new GameObject("unknown"));
		Host.Set(recipe, "_collider", recipe.gameObject.AddComponent<BoxCollider>());
		recipe.GetComponent<BoxCollider>().size = new Vector3(50, 50, 1);
		// The recipe was found in an earlier run (kept with the slot).
		RawGameItem.allItems["craftRecipe_shockBomb"].itemFound = true;

		for (int i = 0; i < 3; i++)
			GameController.Instance.TryAddItemToInvetory("IronIngot");
		GameController.Instance.TryAddItemToInvetory("StoneShock");
		Wait(1.5f);
		Messenger.Broadcast("event_craftMenu");
		Wait(0.5f);
		Arena.Tap(MenuCraft.Instance.GetComponentInChildren<ItemReceip>().gameObject);
		List<CraftPriceLeib> shown = MenuCraft.Instance.GetComponentsInChildren<CraftPriceLeib>().ToList();
		Assert.Equal("Shock Bomb", MenuCraft.Instance.transform.Find("tMesh_leib").GetComponent<tk2dTextMesh>().text);
		Assert.Equal(new[] { "3/2", "1/1" }, shown.Select(p => p.transform.Find("number").GetComponent<tk2dTextMesh>().text));

		Messenger.Broadcast("event_Craftitem");
		Wait(3f);
		Assert.Equal(1, run.slots.Find(s => s.item != null && s.item.id == "IronIngot").amount);
		Assert.DoesNotContain(run.slots, s => s.item != null && s.item.id == "StoneShock");
		Assert.Equal(1, run.slots.Find(s => s.item != null && s.item.id == "BombShock").amount);
		Assert.Empty(Engine.Exceptions);
	}

	// A relic the dungeon gives as its reward: its chest shows it with the relic's own name and values; tapped away,
	// it is owned from then on (kept with the slot) and the floor's portal opens.
	[Theory]
	[InlineData("PikeGlobalItem", "Pike", "Pike")]
	[InlineData("MaceOfPurityGlobalItem", "MaceOfPurity", "Mace of Purity")]
	[InlineData("CrusaderArmorGlobalItem", "CrusaderArmor", "Crusader Armor")]
	[InlineData("MageRobeGlobalItem", "MageSuit", "Mage Robe")]
	[InlineData("NinjasuitGlobalItem", "NinjaSuit", "Ninja Suit")]
	[InlineData("AxeGlobalItem", "Axe", "Axe")]
	public void RelicRewardIsDescribedAndOwnedOncePickedUp(string reward, string item, string title)
	{
		Host.Fresh();
		new Dungeon(HEROCLASS.Paladin);
		new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
		GameObject root = new GameObject("informer");
		root.SetActive(false);
		GetObjectInformer informer = root.AddComponent<GetObjectInformer>();
		Host.Set(informer, "bg_blackSpr", Host.Child<tk2dSlicedSprite>(root, "black"));
		GameObject banner = new GameObject("banner");
		banner.transform.parent = root.transform;
		Host.Set(informer, "object_banner", banner);
		tk2dTextMesh name = Host.Child<tk2dTextMesh>(banner, "name"), text = Host.Child<tk2dTextMesh>(root, "text");
		Host.Set(informer, "tMesh_leibName", name);
		Host.Set(informer, "tMesh_description", text);
		root.SetActive(true);
		GameObject icon = Dungeon.Prefab("dummyItem");
		icon.AddComponent<tk2dSprite>();
		PoolManager.Pools.Create("Objects").prefabs["dummyItem"] = icon.transform;
		// The last floor's portal, on block [4,2].
		GameObject door = new GameObject("portal");
		door.SetActive(false);
		HexPortal portal = door.AddComponent<HexPortal>();
		foreach (string f in new[] { "spr_blink", "spr_self", "spr_shadow", "spr_active" })
			Host.Set(portal, f, Host.Child<tk2dSprite>(door, f));
		GameObject block = new GameObject("block");
		block.SetActive(false);
		Block.fieldBlocks[4, 2] = block.AddComponent<Block>();
		Block.fieldBlocks[4, 2].childObject = portal;

		// As the opened reward chest shows its item.
		Messenger.Broadcast("ShowObjectInformerOnPoss", reward, Vector3.zero);
		Wait(1.5f);
		Assert.Equal(title, name.text);
		Assert.DoesNotContain("@val", text.text);
		Input.SetMouseButton(0, true);
		Engine.Frame();
		Input.SetMouseButton(0, false);
		Wait(1f);

		Assert.True(RawGameItem.allItems[reward].itemFound);
		// Made again, as a reloaded slot makes it, it is still found.
		Assert.True(((RawGameItem)System.Activator.CreateInstance(RawGameItem.allItems[reward].GetType())).itemFound);
		ItemData owned = GlobalController.Instance.ReturnNewItem(item);
		Assert.Equal(ITEMSTATUS.AlreadyHave, owned.itemstatus);
		Assert.True(owned.isDiscovered);
		Assert.True(portal.transform.Find("spr_blink").gameObject.activeSelf);
		Assert.Empty(Engine.Exceptions);
	}
}
