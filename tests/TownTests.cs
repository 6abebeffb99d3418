/*
 * Drives the town's mansion, pay menu, goblin trader, alchemist and blacksmith through the game's
 * own code, and checks the gold, saved status and menus that result. Each test resets the host
 * with NewGame or Run, then builds only the scene objects a component reads by filling its fields
 * through Host.Set. It acts through button releases, Messenger broadcasts, SendMessage or a key
 * press, and lets time pass with Wait or Host.RunUntil. Shown finds the spawned menu and Field
 * reads private state back, and most tests end by asserting that the engine logged no exceptions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PathologicalGames;
using UnityEngine;
using Xunit;

public class TownTests
{
	// A new game on slot 1 with the coins saved: the persistent controller and the slot's data with all content.
	static void NewGame(int coins)
	{
		Host.Fresh();
		new GameObject("GlobalController").AddComponent<GlobalController>();
		// The created data becomes CurrentData before anything reads it, so the coin write below
		// and every later read of the current slot see this slot.
		DataController.CurrentData = new DataController(1).CreateData();
		// Written after CreateData so the test's amount replaces whatever the new data starts
		// with.
		DataController.CurrentData.gameStatistics.data.coins = coins;
		PoolManager.Pools.Create("Menus");
		PoolManager.Pools.Create("pool_fx");
	}

	// The dungeon run the mortar, the alchemist and the blacksmith stand in, with the hero holding gold.
	static Dungeon Run(int gold)
	{
		Host.Fresh();
		Dungeon run = new Dungeon(HEROCLASS.Paladin);
		// Set after the Dungeon is built; the hero's Gold_VALUE then reads this amount, as the
		// trader test's 11 shows.
		DataController.CurrentData.gameStatistics.data.coins = gold;
		return run;
	}

	// A plain prefab the pool holds under id.
	static GameObject PoolPrefab(string pool, string id)
	{
		GameObject prefab = Dungeon.Prefab(id);
		(PoolManager.Pools.ContainsKey(pool) ? PoolManager.Pools[pool] : PoolManager.Pools.Create(pool)).prefabs[id] = prefab.transform;
		return prefab;
	}

	static GameObject Child(GameObject parent, string name)
	{
		return Host.Child<Transform>(parent, name).gameObject;
	}

	// A button that sends method to target when lifted.
	static tk2dUIItem Button(GameObject parent, string name, GameObject target, string method)
	{
		tk2dUIItem b = Host.Child<tk2dUIItem>(parent, name);
		// RaiseUp on the item then sends method to target, which is how the tests simulate a tap.
		b.sendMessageTarget = target;
		b.SendMessageOnUpMethodName = method;
		return b;
	}

	// The live copy of a menu spawned from the Menus pool.
	static T Shown<T>() where T : Menu_base
	{
		// FindObjectOfType skips inactive objects, so this only finds a menu that is currently
		// shown and returns null otherwise.
		return UnityEngine.Object.FindObjectOfType<T>();
	}

	static void Wait(float seconds)
	{
		// The condition is never true, so RunUntil always runs the full time, letting delays and
		// tweens play out.
		Host.RunUntil(() => false, seconds);
	}

	// The mansion scene: the gold bar and one piece of furniture, tapped to open its buy menu.
	class Mansion
	{
		public tk2dTextMesh gold;
		public tk2dSprite pieceSprite;
		public tk2dUIItem piece;

		public Mansion(string itemID)
		{
			// The pickup effect is registered in pool_fx before the scene exists, ahead of any
			// purchase.
			PoolPrefab("pool_fx", "efx_pickItem");
			MansionNewItem menu = Dungeon.Menu<MansionNewItem>("BuyMansionItem");
			// The menu writes the name, description and price into these; the tests read the price
			// and name back.
			foreach (string f in new[] { "tMesh_leib", "tMesh_descr", "tMesh_priceTxt" })
				Host.Set(menu, f, Child(menu.gameObject, f).AddComponent<tk2dTextMesh>());
			// The buy button sends Buy to the menu itself.
			Host.Set(menu, "obj_buyBtn", Button(menu.gameObject, "btn_buy", menu.gameObject, "Buy").gameObject);

			GameObject scene = new GameObject("mansion");
			// The scene stays inactive while its fields are wired, so its components only wake
			// once everything below is set.
			scene.SetActive(false);
			BarController bar = Child(scene, "bar_gold").AddComponent<BarController>();
			gold = Child(bar.gameObject, "value").AddComponent<tk2dTextMesh>();
			Host.Set(bar, "tmesh_value", gold);

			GameObject pieceObj = Child(scene, itemID);
			pieceSprite = pieceObj.AddComponent<tk2dSprite>();
			MansionGameItem item = pieceObj.AddComponent<MansionGameItem>();
			Host.Set(item, "mansionItemID", itemID);
			// The piece's tint is applied through this list, which is why tests can read the owned
			// or affordable colour off pieceSprite.
			Host.Set(item, "sprites", new List<tk2dBaseSprite> { pieceSprite });
			Host.Set(item, "spritesRenderer", new List<SpriteRenderer>());
			piece = Button(pieceObj, "tap", pieceObj, "TryToBuy");

			MansionController controller = scene.AddComponent<MansionController>();
			Host.Set(controller, "bar_gold", bar);
			// The controller pairs each item ID with its scene piece; here there is one.
			Host.Set(controller, "pieces", new List<MansionController.MansionPiece> { new MansionController.MansionPiece { mansionItemID = itemID, piece = item } });
			scene.SetActive(true);
			// One frame lets the components start, so the gold bar and the piece's tint are set
			// before the test reads them.
			Engine.Frame();
		}
	}

	[Fact]
	public void AMansionPieceIsBoughtWithGoldAndStaysBought()
	{
		NewGame(150);
		Mansion mansion = new Mansion("MansionBooks");
		Assert.Equal("150", mansion.gold.text);
		// 150 coins cover the 100 price, so the unowned piece is grey; the next test's 99 coins
		// give the half-transparent red instead.
		Assert.Equal(new Color(0.4f, 0.4f, 0.4f, 1f), mansion.pieceSprite.color);

		mansion.piece.RaiseUp();
		MansionNewItem menu = Shown<MansionNewItem>();
		Assert.Equal("100", ((tk2dTextMesh)Field(menu, "tMesh_priceTxt")).text);
		Assert.Equal("Bookshelf", ((tk2dTextMesh)Field(menu, "tMesh_leib")).text);

		Wait(0.7f);
		((GameObject)Field(menu, "obj_buyBtn")).GetComponent<tk2dUIItem>().RaiseUp();
		// 150 less the price of 100 leaves 50, both in the saved coins and on the bar.
		Assert.Equal(50, DataController.CurrentData.gameStatistics.data.coins);
		Assert.Equal("50", mansion.gold.text);
		Assert.Equal(MANSIONITEMSTATUS.alreadyHave, MansionItem.MansionItemsDict["MansionBooks"].MansionItemStatus);

		// The piece turns white within 2 s of the purchase, and by then the menu has closed
		// itself.
		Assert.True(Host.RunUntil(() => mansion.pieceSprite.color == Color.white, 2f));
		Assert.False(menu.gameObject.activeSelf);

		// The next time the content is registered (a new start of the same slot) the piece is owned.
		AdvanceSingleton<GlobalController>.Instance.InitializeSpecs();
		// The status survives InitializeSpecs, so the purchase was stored in the slot's data and
		// not only in the dictionary.
		Assert.Equal(MANSIONITEMSTATUS.alreadyHave, MansionItem.MansionItemsDict["MansionBooks"].MansionItemStatus);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void AMansionPieceShortOfItsPriceOrAlreadyOwnedIsNotSold()
	{
		NewGame(99);
		Mansion mansion = new Mansion("MansionBooks");
		Assert.Equal(new Color(0.75f, 0f, 0f, 0.5f), mansion.pieceSprite.color);

		mansion.piece.RaiseUp();
		MansionNewItem menu = Shown<MansionNewItem>();
		Wait(0.7f);
		((GameObject)Field(menu, "obj_buyBtn")).GetComponent<tk2dUIItem>().RaiseUp();
		Wait(1f);
		// With 99 against a price of 100, the coins, the status and the open menu are all
		// unchanged.
		Assert.Equal(99, DataController.CurrentData.gameStatistics.data.coins);
		Assert.Equal(MANSIONITEMSTATUS.canBuy, MansionItem.MansionItemsDict["MansionBooks"].MansionItemStatus);
		Assert.True(menu.gameObject.activeSelf);

		// An owned piece opens its menu without the buy button.
		menu.Exit();
		// The second's wait lets the menu finish closing before it is reopened.
		Wait(1f);
		// Ownership is forced directly in the dictionary, so the second half does not depend on a
		// purchase.
		MansionItem.MansionItemsDict["MansionBooks"].MansionItemStatus = MANSIONITEMSTATUS.alreadyHave;
		mansion.piece.RaiseUp();
		Assert.True(menu.gameObject.activeSelf);
		// An owned piece reopens the same menu, but with its buy button hidden.
		Assert.False(((GameObject)Field(menu, "obj_buyBtn")).activeSelf);
		Assert.Empty(Engine.Exceptions);
	}

	// The mortar's pay menu ("pay_mortar") with one price in gold; the action runs once paid.
	static PayController OpenPay(string price, bool payAtOnce, Action paid)
	{
		PayController pay = Dungeon.Menu<PayController>("pay_mortar");
		GameObject buy = Child(pay.gameObject, "btn_buy");
		Host.Set(pay, "obj_buy", buy);
		// A single payment ID; the menu shows "gold / 50" for "Coin_50", one text per payment.
		Host.Set(pay, "paymentsIDs", new List<string> { price });
		// tmesh_list is left empty, so only paymentsTextList carries text.
		pay.tmesh_list = new List<tk2dTextMesh>();
		pay.paymentsTextList = new List<tk2dTextMesh> { Child(pay.gameObject, "price").AddComponent<tk2dTextMesh>() };
		return ShowPay(payAtOnce, paid);
	}

	// Opens the pay menu from its pool.
	static PayController ShowPay(bool payAtOnce, Action paid)
	{
		Hashtable config = new Hashtable();
		// The menu reads the keys "action" and "payAtOnce" from this table.
		config.Add("action", paid);
		config.Add("payAtOnce", payAtOnce);
		AdvanceSingleton<GlobalController>.Instance.AddMenu("pay_mortar", config);
		return Shown<PayController>();
	}

	/// <summary>
	/// The boundary case: 49 gold hides the buy button, and exactly 50 shows it.
	/// </summary>
	[Theory]
	[InlineData(49, false)]
	[InlineData(50, true)]
	public void ThePayMenuOffersBuyingOnlyWhenTheGoldCoversThePrice(int gold, bool offered)
	{
		Run(gold);
		PayController pay = OpenPay("Coin_50", true, () => { });
		Assert.Equal(gold + " / 50", pay.paymentsTextList[0].text);
		Assert.Equal(offered, ((GameObject)Field(pay, "obj_buy")).activeSelf);
	}

	[Theory]
	[InlineData(true, 30)]
	[InlineData(false, 80)]
	public void PayingChargesTheGoldOnlyWhenPaidAtOnceAndThenRunsTheAction(bool payAtOnce, int goldAfter)
	{
		Run(80);
		int reported = 0;
		// Sums every amount GetCoinsEvent reports; paying 50 at once reports -50 (30 - 80), and a
		// deferred payment reports 0.
		GameController.Instance.GetCoinsEvent += v => reported += v;
		int runs = 0;
		PayController pay = OpenPay("Coin_50", payAtOnce, () => runs++);
		Wait(0.7f);

		// The gold changes at once, but the action has not run yet; it runs within the next second
		// and the menu closes.
		Messenger.Broadcast("event_pay");
		Assert.Equal(goldAfter, ObjectHero.Instance.Gold_VALUE);
		Assert.Equal(goldAfter - 80, reported);
		Assert.Equal(0, runs);
		Wait(1f);
		Assert.Equal(1, runs);
		Assert.False(pay.gameObject.activeSelf);

		// The menu opened again from its pool charges its price once, not once for each opening.
		ObjectHero.Instance.Gold_VALUE = 80;
		// Reopening returns the same pooled instance, not a new copy.
		Assert.Same(pay, ShowPay(payAtOnce, () => runs++));
		Wait(0.7f);
		Messenger.Broadcast("event_pay");
		// With gold reset to 80, the second payment charges 50 again, ending at 30 rather than
		// -20, so the price is not charged twice.
		Assert.Equal(goldAfter, ObjectHero.Instance.Gold_VALUE);
		Assert.Empty(Engine.Exceptions);
	}

	// The goblin trader's menu ("MenuTrader") as its prefab holds it: the slot prefab, the price, name and
	// description, the selecters, the offer and inventory rows and the four buttons.
	static MenuTraderGobb OpenTrader(params string[] goods)
	{
		MenuTraderGobb prefab = Dungeon.Menu<MenuTraderGobb>("MenuTrader");
		GameObject root = prefab.gameObject;
		GameObject slot = Dungeon.Prefab("itemSlot");
		// Each offer or inventory slot needs an icon, a collider to be clicked and an amount text.
		ItemShopSlot shopSlot = slot.AddComponent<ItemShopSlot>();
		Host.Set(shopSlot, "spr_icon", Child(slot, "icon").AddComponent<tk2dSprite>());
		Host.Set(shopSlot, "_collider", slot.AddComponent<BoxCollider>());
		Host.Set(shopSlot, "tMesh_amount", Child(slot, "amount").AddComponent<tk2dTextMesh>());
		Host.Set(prefab, "prefab_itemSlot", slot);
		Host.Set(prefab, "npcAnim", Child(root, "npc").AddComponent<Animator>());
		foreach (string f in new[] { "tMesh_price", "tMesh_itemName", "tMesh_description" })
			Host.Set(prefab, f, Child(root, f).AddComponent<tk2dTextMesh>());
		Host.Set(prefab, "spr_bucket", Child(root, "bucket").AddComponent<tk2dSprite>());
		foreach (string f in new[] { "selecter_shop", "selecter_inventory", "transformOfferMenu", "transformInventoryMenu", "npcPosition" })
			Host.Set(prefab, f, Child(root, f).transform);
		// The four buttons in order: sell, bucket, steal, buy.
		Host.Set(prefab, "obj_buttons", new List<GameObject> { Child(root, "button_sell"), Child(root, "button_bucket"), Child(root, "button_steal"), Child(root, "button_buy") });
		Host.DialogBlob();
		TraderObject trader = new GameObject("trader").AddComponent<TraderObject>();
		// The goods the trader offers; the first, AgilePotion, becomes the offer row's first slot.
		Host.Set(trader, "itemsToSell", goods);
		trader.OpenGoblinShop();
		return Shown<MenuTraderGobb>();
	}

	// The trader asks his price less the hero's discount (15 gold less 20% is 12); with too little gold
	// nothing changes hands; a buy takes the gold, puts the item in the bag and lowers his stock; selling it back
	// pays its sell price.
	[Fact]
	public void TraderSellsLessTheDiscountOnlyForEnoughGoldAndBuysBack()
	{
		Run(11);
		// The trader stands on the run's floor, which each trade saves.
		DungeonLevel.Instance.floor = DungeonLevel.Instance.floors[0];
		// A 20% discount on the potion's 15 gives the 12 asserted below.
		ObjectHero.Instance.ReturnVital("Discount").AddBuff(new VitalBuff("test", 20f));
		MenuTraderGobb menu = OpenTrader("AgilePotion", "Beer", "Beer", "Beer");
		Transform offer = (Transform)Field(menu, "transformOfferMenu");
		ItemShopSlot potion = offer.GetChild(0).GetComponent<ItemShopSlot>();
		potion.clickSlotAction();
		Assert.Equal("12", ((tk2dTextMesh)Field(menu, "tMesh_price")).text);

		// 11 gold is short of 12, so the gold stays and the bag has no potion.
		Messenger.Broadcast("event_Buy");
		Assert.Equal(11, ObjectHero.Instance.Gold_VALUE);
		Assert.Null(ControllerItemsMenu.Instance.list_btnItems.Find(b => b.item != null && b.item.id == "AgilePotion"));

		ObjectHero.Instance.Gold_VALUE = 20;
		Messenger.Broadcast("event_Buy");
		// 20 - 12 = 8, and the potion enters the bag.
		Assert.Equal(8, ObjectHero.Instance.Gold_VALUE);
		Assert.NotNull(ControllerItemsMenu.Instance.list_btnItems.Find(b => b.item != null && b.item.id == "AgilePotion"));
		Assert.Equal(4, potion.amount);
		// After one buy, the slot and GameController.amountstraderItems[0] both show a stock of 4.
		Assert.Equal(4, GameController.Instance.amountstraderItems[0]);

		Transform inventory = (Transform)Field(menu, "transformInventoryMenu");
		// The bought potion is found among the inventory row's slots by its item ID.
		ItemShopSlot owned = Enumerable.Range(0, inventory.childCount).Select(i => inventory.GetChild(i).GetComponent<ItemShopSlot>()).First(sl => sl.data != null && sl.data.id == "AgilePotion");
		owned.clickSlotAction();
		Assert.Equal("7", ((tk2dTextMesh)Field(menu, "tMesh_price")).text);
		Messenger.Broadcast("event_Sell");
		// Selling at 7 brings 8 up to 15 and takes the potion out of the bag.
		Assert.Equal(15, ObjectHero.Instance.Gold_VALUE);
		Assert.Null(ControllerItemsMenu.Instance.list_btnItems.Find(b => b.item != null && b.item.id == "AgilePotion"));
		Assert.Empty(Engine.Exceptions);
	}

	// The alchemist's menu as MiniGameAlchemist opens it, with the speech bubble its answers use.
	static MenuAlchemist OpenAlchemist()
	{
		MenuAlchemist prefab = Dungeon.Menu<MenuAlchemist>("MenuAlchemist");
		Host.Set(prefab, "tmesh_coinsAmount", Child(prefab.gameObject, "coins").AddComponent<tk2dTextMesh>());
		Host.Set(prefab, "progressBar", Child(prefab.gameObject, "bar").AddComponent<tk2dSlicedSprite>());
		Host.DialogBlob();
		// Opened through AddMenu without a config table, as the alchemist's floor does.
		AdvanceSingleton<GlobalController>.Instance.AddMenu("MenuAlchemist");
		return Shown<MenuAlchemist>();
	}

	[Fact]
	public void TheAlchemistTakesOnlyWholeFeesAndKeepsHisPot()
	{
		Run(120);
		MenuAlchemist menu = OpenAlchemist();
		tk2dTextMesh pot = (tk2dTextMesh)Field(menu, "tmesh_coinsAmount");
		Assert.Equal("0 / 1000", pot.text);
		Wait(0.7f);

		menu.SendMessage("InvestBig");
		// The big fee takes 100 of the 120 gold and puts it in the pot.
		Assert.Equal(20, ObjectHero.Instance.Gold_VALUE);
		Assert.Equal("100 / 1000", pot.text);
		Assert.Equal("Every coin counts!", Host.BlobText());
		Wait(3f);
		menu.SendMessage("InvestSmall");
		// The small fee is more than the 20 left, so nothing is taken, and the bubble says so.
		Assert.Equal(20, ObjectHero.Instance.Gold_VALUE);
		Assert.Equal("100 / 1000", pot.text);
		Assert.Equal("You do not have enough gold.", Host.BlobText());

		AdvanceSingleton<GlobalController>.Instance.InitializeSpecs();
		AlchemistFloor floor = (AlchemistFloor)CustomFloorSpec.allFloorSpecs.Find(f => f is AlchemistFloor);
		// After specs are initialized again, the floor still holds the 100 coins paid in, and it
		// is not yet marked helped.
		Assert.Equal(100, floor.current_coins);
		Assert.False(floor.helped);
		Assert.Empty(Engine.Exceptions);
	}

	// The blacksmith's timing game as the anvil spawns it ("BlackSmithMiniGameBar" from Resources).
	class Anvil
	{
		public BlackSmithMiniGameBar bar;
		public tk2dSlicedSprite green, sweet;

		public Anvil()
		{
			// The pooled fader that the anvil's gold payouts use, with its value text and coin
			// sprite.
			GameObject fader = PoolPrefab("Objects", "ResourceAnvil");
			BlackSmithFader f = fader.AddComponent<BlackSmithFader>();
			Host.Set(f, "tmesh_value", Child(fader, "value").AddComponent<tk2dTextMesh>());
			Host.Set(f, "spr_coin", Child(fader, "coin").AddComponent<tk2dSprite>());

			GameObject prefab = Dungeon.Prefab("BlackSmithMiniGameBar");
			BlackSmithMiniGameBar b = prefab.AddComponent<BlackSmithMiniGameBar>();
			foreach (string t in new[] { "tmesh_mod", "tmesh_hits", "tmesh_info", "tmesh_counter" })
				Host.Set(b, t, Child(prefab, t).AddComponent<tk2dTextMesh>());
			Host.Set(b, "spr_back", Child(prefab, "back").AddComponent<tk2dSprite>());
			Host.Set(b, "transform_pointer", Child(prefab, "pointer").transform);
			Host.Set(b, "transform_menu", Child(prefab, "menu").transform);
			Host.Set(b, "anim_blacksmith", Child(prefab, "blacksmith").AddComponent<Animator>());
			GameObject zone = Child(prefab, "green");
			Host.Set(b, "bar_green", zone.AddComponent<tk2dSlicedSprite>());
			Host.Set(b, "bar_sweetSpot", Child(zone, "sweet").AddComponent<tk2dSlicedSprite>());
			Host.Prefab(prefab);

			// Resources.Load finds the prefab that Host.Prefab registered just above.
			GameObject game = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("BlackSmithMiniGameBar"), Vector3.zero, Quaternion.identity);
			bar = game.GetComponent<BlackSmithMiniGameBar>();
			green = (tk2dSlicedSprite)Field(bar, "bar_green");
			sweet = (tk2dSlicedSprite)Field(bar, "bar_sweetSpot");
		}

		/// <summary>
		/// The green zone's horizontal center, which the pointer's distance is measured from.
		/// </summary>
		float Center { get { return green.transform.position.x; } }

		// Presses space once the marker is well inside the zone (and off its sweet spot), or well outside it.
		public void Strike(bool inZone)
		{
			Assert.True(Host.RunUntil(() =>
			{
				float d = Math.Abs(bar.pointerPosition - Center);
				// Margins keep clear of the edges. With gr_size 100 and sw_size 20, a hit waits
				// for 16 < d < 44, and a miss waits for d > 60.
				return inZone ? d < bar.gr_size * 0.5f - 6f && d > bar.sw_size * 0.5f + 6f : d > bar.gr_size * 0.5f + 10f;
			}, 6f));
			Input.PressKey(KeyCode.Space);
			// One frame lets the bar's update read the pressed key before the result settles.
			Engine.Frame();
			Wait(0.3f);
		}
	}

	[Fact]
	public void BlacksmithHitsPayTheRankGoldAndAMissEndsTheRoundWithItsRecord()
	{
		Run(0);
		Anvil anvil = new Anvil();
		// The game is given three seconds to start before the first strike.
		Wait(3f);

		anvil.Strike(true);
		anvil.Strike(true);
		anvil.Strike(true);
		// Three zone hits earn 3 gold in total.
		Assert.Equal(3, ObjectHero.Instance.Gold_VALUE);
		anvil.Strike(false);
		Assert.Equal(3, ObjectHero.Instance.Gold_VALUE);
		// A miss pays nothing and destroys the bar within a second; Unity's == null is true for a
		// destroyed object.
		Assert.True(Host.RunUntil(() => anvil.bar == null, 1f));

		AdvanceSingleton<GlobalController>.Instance.InitializeSpecs();
		BlackSmithFloor floor = (BlackSmithFloor)CustomFloorSpec.allFloorSpecs.Find(f => f is BlackSmithFloor);
		Assert.Equal(3, floor.hitsMade);
		// Initializing the specs again shows the round's record saved on the blacksmith's floor: 3
		// hits, a best of 3 gold, level 0.
		Assert.Equal(3, floor.maxGoldEarned);
		Assert.Equal(0, floor.level);
		Assert.Empty(Engine.Exceptions);
	}

	static object Field(object target, string name)
	{
		// Walks up the class chain with DeclaredOnly, so private fields declared on base classes
		// such as Menu_base are found too.
		for (Type t = target.GetType(); t != null; t = t.BaseType)
		{
			var f = t.GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly);
			if (f != null) return f.GetValue(target);
		}
		// Thrown when no class in the chain declares the name.
		throw new MissingFieldException(name);
	}
}
