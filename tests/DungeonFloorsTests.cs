using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Floors are drawn at random (the generator and the monster picks); the tests check what holds for every draw.
public class DungeonFloorsTests : IDisposable
{
	// The run's scene is left as a level change leaves it: its objects go with their OnDisable/OnDestroy (GameController
	// resets the static events), so no handler of this test reaches the next one.
	public void Dispose()
	{
		Application.LoadLevel("mainMenu");
		Engine.Frame();
	}

	static bool HasMonster(Block b) { return b.childObject != null && b.childObject.GetComponent<ObjectMonster>() != null; }

	static Block At(int x, int y) { return x < 0 || y < 0 || x >= DungeonLevel.XSIZE || y >= DungeonLevel.YSIZE ? null : Block.fieldBlocks[y, x]; }

	static List<Block> Way(Block target, bool throughMonsters)
	{
		var from = new Dictionary<Block, Block>();
		var queue = new Queue<Block>(Block.allBlocks.Where(b => b.BLOCKSTATE == DUNGEONBLOCKSTATE.opened && b.isDiscoverable));
		foreach (Block b in queue) from[b] = null;
		while (queue.Count > 0 && !from.ContainsKey(target))
		{
			Block b = queue.Dequeue();
			foreach (Block n in new[] { At(b.x + 1, b.y), At(b.x - 1, b.y), At(b.x, b.y + 1), At(b.x, b.y - 1) })
			{
				if (n == null || from.ContainsKey(n) || (n != target && (n.blockTypeChar == 'o' || (!throughMonsters && HasMonster(n))))) continue;
				from[n] = b;
				queue.Enqueue(n);
			}
		}
		if (!from.ContainsKey(target)) return null;
		var path = new List<Block>();
		for (Block b = target; b.BLOCKSTATE != DUNGEONBLOCKSTATE.opened; b = from[b]) path.Insert(0, b);
		return path;
	}

	// Taps open the blocks on the shortest way from the open ones to the target, round monsters and chasms where
	// it can; each must have been lit by the one before. A monster met on the way is slain.
	static void WalkTo(Block target)
	{
		foreach (Block b in Way(target, false) ?? Way(target, true))
		{
			Assert.Equal(DUNGEONBLOCKSTATE.discovered, b.BLOCKSTATE);
			b.Click();
			Host.RunUntil(() => false, 0.3f);
			if (b != target && HasMonster(b))
			{
				b.childObject.GetComponent<ObjectMonster>().HP_VALUE = 0;
				Host.RunUntil(() => false, 1.5f);
			}
		}
	}

	// A run of the second undead dungeon: its first floor is built from the level class with the door open and its
	// sides lit; the shut door shows the key tip; the way to the key is tapped open, the key flies to the door, and
	// through the door the next floor is built in place of the first.
	[Fact]
	public void RunBuildsTheFloorFromItsLevelAndTheKeyedDoorLeadsToTheNext()
	{
		Host.Fresh();
		DungeonRun run = new DungeonRun("Undead_1");
		Block start = DungeonRun.Started();
		DungeonLevel level = run.game.dungeonLevel;
		Assert.IsType<Undead_1>(level);
		Assert.Equal(new[] { DUNGEONFLOORTYPE.normal, DUNGEONFLOORTYPE.normal, DUNGEONFLOORTYPE.normal, DUNGEONFLOORTYPE.normal, DUNGEONFLOORTYPE.tavern, DUNGEONFLOORTYPE.boss }, level.floors.Select(f => f.floorType));
		Assert.Equal(25, Block.allBlocks.Count);
		Assert.NotNull(start.childObject.GetComponent<BlockStart>());
		Block keyBlock = Block.allBlocks.Single(b => b.blockTypeChar == 'k');
		Assert.NotNull(keyBlock.childObject.GetComponent<Key>());
		foreach (Block b in Block.allBlocks.Where(b => b != start))
			Assert.Equal(Math.Abs(b.x - start.x) + Math.Abs(b.y - start.y) == 1 ? DUNGEONBLOCKSTATE.discovered : DUNGEONBLOCKSTATE.undiscovered, b.BLOCKSTATE);
		Assert.Contains(Block.allBlocks, b => b.blockTypeChar == 'm' && HasMonster(b));
		Assert.Equal(Block.allBlocks.Count(HasMonster), ObjectMonster.AllMonsterList.Count);
		Assert.Equal("Floor 1", HeroGui.use.transform.Find("tmesh_floor").GetComponent<tk2dTextMesh>().text);

		start.childObject.ClickEvent();
		Host.RunUntil(() => false, 1f);
		Assert.True(GameObject.Find("tipKeyInfo(Clone)").activeSelf);
		Assert.Equal(1, level.currentFloor);

		WalkTo(keyBlock);
		keyBlock.childObject.ClickEvent();
		Host.RunUntil(() => false, 2f);
		start.childObject.ClickEvent();
		Host.RunUntil(() => false, 0.7f);
		Block next = DungeonRun.Started(3f);
		Host.RunUntil(() => false, 1f);
		Assert.Equal(2, level.currentFloor);
		Assert.NotNull(next);
		Assert.Equal(25, Block.allBlocks.Select(b => b.x * 5 + b.y).Distinct().Count());
		Assert.DoesNotContain(Block.allBlocks, b => b.BLOCKSTATE == DUNGEONBLOCKSTATE.opened && b != next);
		Assert.Equal(1, DataController.CurrentData.gameStatistics.data.floorsCleared);
		Assert.Equal("Floor 2", HeroGui.use.transform.Find("tmesh_floor").GetComponent<tk2dTextMesh>().text);
		Assert.Empty(Engine.Exceptions);
	}

	// As the run's scene wakes, the persistent fader shows the level loading: a monster of the world (or the zombie cow),
	// the loading line and one of the file's tips, until it fades back in.
	[Fact]
	public void LevelLoadingShowsATipFromTheLanguageFile()
	{
		Host.Fresh();
		GameObject fader = new GameObject("CameraFlash");
		CameraFlash flash = fader.AddComponent<CameraFlash>();
		tk2dTextMesh tip = Host.Child<tk2dTextMesh>(fader, "tip");
		Host.Set(flash, "tmesh_tip", tip);
		Host.Set(flash, "tmesh_loading", Host.Child<tk2dTextMesh>(fader, "loading"));
		Host.Set(flash, "bg_flash", Host.Child<tk2dSprite>(fader, "bg_flash"));
		Host.Set(flash, "parent_mobPlace", Host.Child<Transform>(fader, "mobPlace"));
		DungeonRun.Asset("ZombieCow", go => go.AddComponent<LayerBehaviourMonster>());
		new DungeonRun("Undead_1");
		Assert.True(Host.RunUntil(() => !string.IsNullOrEmpty(tip.text), 1f));
		Assert.Contains(tip.text, Enumerable.Range(0, 27).Select(i => I2.Loc.ScriptLocalization.Get("tips/tip" + i)));
		Assert.True(Host.RunUntil(() => !tip.gameObject.activeSelf, 6f));
		Assert.Empty(Engine.Exceptions);
	}

	// Every regular level lays out its floors (boss on its boss level, taverns on their beat, custom floors never
	// first) and builds the first with its own monsters and objects.
	[Theory]
	[InlineData("Undead_2")][InlineData("Undead_3")][InlineData("Undead_4")][InlineData("Undead_5")][InlineData("Undead_7")]
	[InlineData("Forest_1")][InlineData("Forest_2")][InlineData("Forest_3")][InlineData("Forest_4")][InlineData("Forest_5")][InlineData("Forest_7")]
	[InlineData("Desert_1")][InlineData("Desert_2")][InlineData("Desert_3")][InlineData("Desert_4")][InlineData("Desert_5")][InlineData("Desert_7")]
	public void EveryLevelPlansItsFloorsAndBuildsTheFirst(string name)
	{
		Host.Fresh();
		DungeonRun run = new DungeonRun(name);
		Assert.NotNull(DungeonRun.Started());
		DungeonLevel level = run.game.dungeonLevel;
		Assert.Equal(name, level.GetType().Name);
		// Its run is saved under its own name.
		Assert.Equal(name.ToLower(), level.nameID.ToLower());
		Assert.Equal(Enumerable.Range(1, level.floorAmount - 1), level.floors.Select(f => f.num));
		foreach (DungeonFloor f in level.floors)
			if (f.num == level.bossLevel) Assert.Equal(DUNGEONFLOORTYPE.boss, f.floorType);
			else if (f.num % level.tavernSequence == 0) Assert.Equal(DUNGEONFLOORTYPE.tavern, f.floorType);
			else Assert.Contains(f.floorType, f.num == 1 ? new[] { DUNGEONFLOORTYPE.normal } : new[] { DUNGEONFLOORTYPE.normal, DUNGEONFLOORTYPE.custom });
		Assert.Equal(25, Block.allBlocks.Count);
		Assert.All(ObjectMonster.AllMonsterList, m => Assert.Contains(level.worldType.ToString(), MonsterSpec.monster_specs[m.ObjectData.creature_id].dungeons));
		Assert.Empty(Engine.Exceptions);
	}

	// The generator's placing rules, over many draws: one start and one key, the counts of the floor's band, the key
	// never beside the start, chasms
	// never beside the start or each other, elites never next to the start or a monster.
	[Fact]
	public void GeneratorKeepsItsPlacingRules()
	{
		Host.Fresh();
		DungeonRun run = new DungeonRun("Desert_1");
		DungeonRun.Started();
		Func<ObjectGenerator, char, int, int, bool> near = (g, c, x, y) =>
			Enumerable.Range(x - 1, 3).Any(i => Enumerable.Range(y - 1, 3).Any(j => (i != x || j != y) && i >= 0 && j >= 0 && i < 5 && j < 5 && g.ReturnID(i, j) == c));
		Func<ObjectGenerator, char, int, int, bool> side = (g, c, x, y) =>
			new[] { (x + 1, y), (x - 1, y), (x, y + 1), (x, y - 1) }.Any(p => p.Item1 >= 0 && p.Item2 >= 0 && p.Item1 < 5 && p.Item2 < 5 && g.ReturnID(p.Item1, p.Item2) == c);
		for (int n = 0; n < 300; n++)
		{
			run.game.dungeonLevel.currentFloor = 1 + n % 19;
			var g = new ObjectGenerator(run.game.dungeonLevel.floor);
			var cells = Enumerable.Range(0, 25).Select(i => (x: i / 5, y: i % 5, c: g.ReturnID(i / 5, i % 5))).ToList();
			Assert.Single(cells, p => p.c == 'x');
			Assert.Single(cells, p => p.c == 'k');
			Assert.Contains(cells, p => p.c == 'm');
			// The counts follow the floor's band of the dungeon: its monsters (one in the centre and the stage's
			// amount in two halves) and 1 to 3 treasures on the first floors, up to 4 or 5 deeper.
			float rate = (float)run.game.dungeonLevel.currentFloor / run.game.dungeonLevel.floorAmount;
			int stage = rate >= 0.8f ? 1 : rate >= 0.5f ? 2 : rate >= 0.15f ? 3 : 0, monsters = run.game.dungeonLevel.MonstersPerStages[stage];
			Assert.InRange(cells.Count(p => p.c == 'm'), 1, 1 + Mathf.CeilToInt(monsters * 0.5f) + Mathf.CeilToInt(monsters * 0.5f - 1f));
			Assert.InRange(cells.Count(p => p.c == '$'), 1, stage == 0 ? 3 : stage == 2 ? 4 : 5);
			foreach (var p in cells)
			{
				if (p.c == 'k') Assert.False(near(g, 'x', p.x, p.y));
				if (p.c == 'o') Assert.False(near(g, 'x', p.x, p.y) || near(g, 'o', p.x, p.y));
				if (p.c == 'E') Assert.False(side(g, 'x', p.x, p.y) || side(g, 'm', p.x, p.y));
			}
		}
	}

	// An opened monster blocks the closed blocks around it (taps on them do nothing) until it is slain; then each
	// gets back the state it had, the lit ones lit again.
	[Fact]
	public void OpenedMonsterBlocksItsNeighboursUntilSlain()
	{
		Host.Fresh();
		DungeonRun run = new DungeonRun("Undead_1");
		DungeonRun.Started();
		Block lair = Block.allBlocks.Where(b => b.blockTypeChar == 'm').OrderBy(b => Way(b, false) == null ? 99 : Way(b, false).Count).First();
		WalkTo(lair);
		ObjectMonster monster = lair.childObject.GetComponent<ObjectMonster>();
		Assert.Contains(monster, ObjectMonster.ActiveMonster_list);
		List<Block> around = Enumerable.Range(-1, 3).SelectMany(i => Enumerable.Range(-1, 3).Select(j => At(lair.x + i, lair.y + j)))
			.Where(b => b != null && b != lair && b.BLOCKSTATE != DUNGEONBLOCKSTATE.opened).ToList();
		Assert.NotEmpty(around);
		Assert.All(around, b => Assert.Equal(DUNGEONBLOCKSTATE.blocked, b.BLOCKSTATE));
		Assert.All(around, b => Assert.NotNull(b.cross));
		Block side = around.First(b => Math.Abs(b.x - lair.x) + Math.Abs(b.y - lair.y) == 1);
		side.Click();
		Host.RunUntil(() => false, 0.5f);
		Assert.Equal(DUNGEONBLOCKSTATE.blocked, side.BLOCKSTATE);

		monster.HP_VALUE = 0;
		Host.RunUntil(() => false, 1.5f);
		Assert.DoesNotContain(monster, ObjectMonster.ActiveMonster_list);
		foreach (Block b in around)
			Assert.Equal(Math.Abs(b.x - lair.x) + Math.Abs(b.y - lair.y) == 1 || b.PREV_BLOCKSTATE == DUNGEONBLOCKSTATE.discovered ? DUNGEONBLOCKSTATE.discovered : DUNGEONBLOCKSTATE.undiscovered, b.BLOCKSTATE);
		side.Click();
		Host.RunUntil(() => false, 0.5f);
		Assert.Equal(DUNGEONBLOCKSTATE.opened, side.BLOCKSTATE);
		Assert.Empty(Engine.Exceptions);
	}

	// Earlier deaths of the hero leave graves: the floor of the death becomes a grave floor, a death on the boss
	// floor marks the floor before it, and a tavern keeps its tavern.
	[Theory]
	[InlineData(2, 3)]
	[InlineData(4, 0)]
	[InlineData(5, 5)]
	public void EarlierDeathsLeaveGraveFloors(int diedAt, int graveFloor)
	{
		Host.Fresh();
		DungeonRun run = new DungeonRun("Undead_1");
		DataController.CurrentData.currentDungeonData.FloorDieProgress[HEROCLASS.Vampire].Add(diedAt);
		DungeonRun.Started();
		DungeonLevel level = run.game.dungeonLevel;
		Assert.Equal(graveFloor == 0 ? new int[0] : new[] { graveFloor }, level.floors.Where(f => f.floorType == DUNGEONFLOORTYPE.grave).Select(f => f.num));
		if (graveFloor != 0)
			Assert.Same(DungeonLevel.HeroGrave, level.floors[graveFloor - 1].customFieldMask);
		Assert.Equal(DUNGEONFLOORTYPE.boss, level.floors[5].floorType);
	}

	// On the boss floor the portal stays dead until the boss's reward wakes it; then it ends the dungeon with the
	// winner's menu.
	[Fact]
	public void BossFloorPortalEndsTheDungeonOnceWoken()
	{
		Host.Fresh();
		DungeonRun run = new DungeonRun("Undead_1");
		GameObject win = DungeonRun.Asset("MenuGameOverWin");
		PathologicalGames.PoolManager.Pools["Menus"].prefabs["MenuGameOverWin"] = win.transform;
		DungeonRun.Started();
		run.game.OpenNextFloor(5);
		Assert.True(Host.RunUntil(() => ObjectMonster.AllMonsterList.Exists(m => m.monsterType == MONSTERTYPE.boss), 4f));
		Host.RunUntil(() => false, 1f);
		Assert.Equal(6, run.game.dungeonLevel.currentFloor);
		Assert.Equal(GAMEMODE.bossLevel, run.game.gameMode);
		Assert.Equal(1, ObjectMonster.AllMonsterList.Count);
		Assert.Same(Block.fieldBlocks[1, 2], ObjectMonster.AllMonsterList[0].GetComponent<ParentObject>().parent);
		// The boss is shown, and the hero's tap strikes it.
		ObjectMonster boss = ObjectMonster.AllMonsterList[0];
		Assert.True(boss.gameObject.activeSelf);
		float hp = boss.ObjectData.VitalParameteres.Params["HP"].CurrentValue;
		Camera.main.transform.position = new Vector3(0, 0, -1000);
		DataController.CurrentData.SetGameState("tip_armor", true);
		Host.RunUntil(() => false, 1f);
		Arena.Tap(boss.gameObject);
		Host.RunUntil(() => false, 1.2f);
		Assert.True(boss.ObjectData.VitalParameteres.Params["HP"].CurrentValue < hp);
		HexPortal portal = Block.fieldBlocks[4, 2].childObject.GetComponent<HexPortal>();

		portal.ClickEvent();
		Host.RunUntil(() => false, 0.5f);
		Assert.Null(GameObject.Find("MenuGameOverWin(Clone)"));
		BossController.Instance.AddPortalEvent();
		portal.ClickEvent();
		Host.RunUntil(() => false, 0.5f);
		Assert.NotNull(GameObject.Find("MenuGameOverWin(Clone)"));
		Assert.Empty(Engine.Exceptions);
	}
	// Forest_1's mushroom floor, laid on floor 2 as the level lays its custom floors: the door is shut while the
	// mushroom counts down; struck down by the first strike, the mushroom opens it, and through it floor 3 is built.
	[Fact]
	public void MushroomSlainBeforeItsCountdownOpensTheDoor()
	{
		Host.Fresh();
		DungeonRun run = new DungeonRun("Forest_1");
		DungeonRun.Asset("MushroomEvil", go =>
		{
			ObjectMonster m = go.AddComponent<ObjectMonster>();
			m.ObjectData = new ObjectDataCreature { creature_id = "MushroomEvil", HP = 1, AT = 1 };
			m.CenterPointTransform = Host.Child<Transform>(go, "center");
			go.AddComponent<BoxCollider>().size = new Vector3(100, 100, 1);
			go.AddComponent<LayerBehaviourMonster>();
			go.AddComponent<DestructableBehaviour>();
			go.AddComponent<SkillReciever>();
			go.AddComponent<InputMushroom>();
			Host.Child<Animator>(go, "animator");
		});
		DungeonRun.Started();
		MushroomFloor spec = (MushroomFloor)CustomFloorSpec.allFloorSpecs.Find(f => f.id == "MushroomFloorEvent");
		spec.isTutorialEnabled = false; // its tip seen on an earlier run
		run.game.dungeonLevel.floors[1] = new DungeonFloor(2, DUNGEONFLOORTYPE.custom).AddCustomFieldMask(spec.map).AddStartAction(delegate { spec.InitializeFloor(); });
		// Floor 3 plain, not one of the level's randomly laid custom floors.
		run.game.dungeonLevel.floors[2] = new DungeonFloor(3, DUNGEONFLOORTYPE.normal);
		run.game.OpenNextFloor(1);
		Assert.True(Host.RunUntil(() => MiniGameMushroom.Instance != null, 5f));
		Block door = Block.fieldBlocks[0, 2];
		ObjectMonster mushroom = Block.fieldBlocks[2, 2].childObject.GetComponent<ObjectMonster>();
		Host.RunUntil(() => false, 3f);
		door.childObject.ClickEvent();
		Host.RunUntil(() => false, 1f);
		Assert.Equal(2, run.game.dungeonLevel.currentFloor);

		// The scene's camera stands before the field.
		Camera.main.transform.position = new Vector3(0, 0, -1000);
		Arena.Tap(mushroom.gameObject);
		Host.RunUntil(() => false, 2f);
		Assert.True(mushroom == null || mushroom.ObjectData.isKilled);
		door.childObject.ClickEvent();
		Host.RunUntil(() => false, 0.7f);
		DungeonRun.Started(4f);
		Assert.Equal(3, run.game.dungeonLevel.currentFloor);
		Assert.Equal(GAMEMODE.dungeon, run.game.gameMode);
		Assert.Empty(Engine.Exceptions);
	}
}
