using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using I2.Loc;
using PathologicalGames;

/// <summary>
/// The one persistent object of the game, held by the first scene and kept across scene loads.
/// It loads the global settings, opens menus by id, makes items by id, registers the game's
/// content (see GlobalController.Content.cs) and holds the shared colours, masks and events.
/// </summary>
public partial class GlobalController : AdvanceSingleton<GlobalController>
{
	#region -----BUILD FLAGS-----

	public bool isPax = false;
	public bool isDebugging = false;
	public bool isBetaKeys = false;
	public bool isIosDebug = false;
	public bool isAlternativeGui = false;

	#endregion

	#region -----STATE-----

	public bool HaveInitialized = false;
	public bool fromHighScores = false;

	public MapBlock selectedDungeon;
	public int MapBlockTowerIDSelected;

	public Texture2D GameOverPic;

	/// <summary>
	/// Menus opened as single, by menu id; such a menu is not opened again while its object is
	/// still shown.
	/// </summary>
	public Hashtable MenuHash = new Hashtable();

	public SaveController LevelSaveController = new SaveController();

	public Action GlobalLangEvent = delegate { };

	/// <summary>
	/// Asked before a gold coin is granted; false makes the coin vanish. Takes every coin unless a
	/// tithe replaces it.
	/// </summary>
	public Func<bool> TitheEvent = () => true;

	public Dictionary<string, tk2dSpriteCollectionData> sprDatas = new Dictionary<string, tk2dSpriteCollectionData>();
	public Dictionary<COLLECTIONLINKS, List<tk2dSpriteCollectionData>> spriteCollectionLinks = new Dictionary<COLLECTIONLINKS, List<tk2dSpriteCollectionData>>();

	#endregion

	#region -----SERVERS-----

	// Settable, so a host can point them at a server of its own.
	public string addScoreUrl = "http://scores.example/SendScore.php?";
	public string keyServerUrl = "http://keys.example/";
	public string secretKey = "YOUR_SECRET_KEY";

	#endregion

	#region -----STATIC-----

	public const float BASE_LEVELUP_PRICE = 10f;

	public static System.Random _r = new System.Random();

	public static Action ClearGameEvent = delegate { };
	public static Action<WORLDTYPE> StartMapEvent = delegate { };
	public static Action<WORLDTYPE> DialogMapEvent = delegate { };

	/// <summary>
	/// Achievement progress and completion, for a platform that reports goals.
	/// </summary>
	public static Action<GoalData> OnGoalProgress = delegate { };
	public static Action<GoalData> OnGoalComplete = delegate { };

	public static Color ColorAquaRGB = new Color(0f, 1f, 1f, 1f);
	public static Color ColorGoldenRGB = new Color(1f, 174f / 255f, 0f, 1f);
	public static Color ColorGreenRGB = new Color(115f / 255f, 1f, 0f, 1f);
	public static Color ColorPurpleRGB = new Color(199f / 255f, 125f / 255f, 1f, 1f);
	public static Color ColorRedRGB = new Color(1f, 77f / 255f, 77f / 255f, 1f);
	public static Color ColorSilverRGB = new Color(194f / 255f, 194f / 255f, 194f / 255f, 1f);
	public static Color ColorWhiteRGB = new Color(1f, 1f, 1f, 1f);
	public static Color ColorYellowRGB = new Color(235f / 255f, 1f, 47f / 255f, 1f);

	/// <summary>
	/// Colour keys of the texts and the 2D Toolkit colour codes for them. Every palette holds the
	/// same keys; "[/c]" goes back to the palette's plain text colour.
	/// </summary>
	public static Dictionary<string, string> HexColorsLight = Palette("^C", "FF4D4DFF", "73FF00FF", "4DB8FFFF", "FFEB00FF", "FFAE00FF", "C77DFFFF", "C2C2C2FF", "FFFFFFFF", "FFFFFFFF");
	public static Dictionary<string, string> HexColorsDark = Palette("^C", "B30000FF", "2E7D00FF", "0050A0FF", "A08000FF", "8C5A00FF", "6A1B9AFF", "5A5A5AFF", "FFFFFFFF", "321900FF");
	public static Dictionary<string, string> HexColorsLightDark = Palette("^C", "E03C3CFF", "4CAF50FF", "3C8CDCFF", "E6C800FF", "E69600FF", "A05AD2FF", "A0A0A0FF", "FFFFFFFF", "DDDDDDFF");
	public static Dictionary<string, string> HexColorsLightMomochrome = Palette("^C", "FFFFFFFF", "FFFFFFFF", "FFFFFFFF", "FFFFFFFF", "FFFFFFFF", "FFFFFFFF", "FFFFFFFF", "FFFFFFFF", "FFFFFFFF");
	public static Dictionary<string, string> HexColorGrey = Palette("^C", "A0A0A0FF", "A0A0A0FF", "A0A0A0FF", "A0A0A0FF", "A0A0A0FF", "A0A0A0FF", "A0A0A0FF", "A0A0A0FF", "A0A0A0FF");
	// The Pro palettes are for TextMesh Pro texts, which take "<#RRGGBBAA>" colour tags.
	public static Dictionary<string, string> HexColorsLightPro = Palette("<#", "FF4D4DFF>", "73FF00FF>", "4DB8FFFF>", "FFEB00FF>", "FFAE00FF>", "C77DFFFF>", "C2C2C2FF>", "FFFFFFFF>", "FFFFFFFF>");
	public static Dictionary<string, string> HexColorsDarkPro = Palette("<#", "B30000FF>", "2E7D00FF>", "0050A0FF>", "A08000FF>", "8C5A00FF>", "6A1B9AFF>", "5A5A5AFF>", "FFFFFFFF>", "321900FF>");

	/// <summary>
	/// 3x3 masks around a block: mask 1 marks all eight neighbours, mask 2 the four orthogonal
	/// ones.
	/// </summary>
	public static int[,] monsterBlockMask1 = new int[,]
	{
		{1,1,1 },
		{1,0,1 },
		{1,1,1 }
	};
	public static int[,] monsterBlockMask2 = new int[,]
	{
		{0,1,0 },
		{1,0,1 },
		{0,1,0 }
	};

	static Dictionary<string, string> Palette(string prefix, string red, string green, string blue, string yellow, string gold, string purple, string grey, string white, string plain)
	{
		return new Dictionary<string, string>
		{
			{"[red]", prefix + red},
			{"[green]", prefix + green},
			{"[blue]", prefix + blue},
			{"[yellow]", prefix + yellow},
			{"[gold]", prefix + gold},
			{"[purple]", prefix + purple},
			{"[grey]", prefix + grey},
			{"[white]", prefix + white},
			{"[/c]", prefix + plain}
		};
	}

	/// <summary>
	/// Next(val) returns 0 to val - 1 and needs val &gt; 0.
	/// </summary>
	public static int ReturnVal(int val)
	{
		return _r.Next(val);
	}

	public static int ReturnVal(int min, int max)
	{
		return _r.Next(min, max);
	}

	public static Transform SpawnEffect(string poolID, string effectID, Vector3 pos, Quaternion rot)
	{
		return PoolManager.Pools[poolID].Spawn(effectID, pos, rot);
	}

	#endregion

	#region -----UNITY METHODS-----

	/// <summary>
	/// Keeps the first controller only. It loads the global settings and applies their language,
	/// sound and interface choice, then loads the sprite collections.
	/// </summary>
	void Awake()
	{
		if (_instance != null && _instance != this)
		{
			Destroy(gameObject);
			return;
		}
		_instance = this;
		DontDestroyOnLoad(gameObject);

		// Loaded, or created with its defaults on a first start, and kept at once.
		new GlobalData().Load();
		GlobalData.Instance.Save();
		isAlternativeGui = GlobalData.Instance.isAlternativeUI;

		switch (GlobalData.Instance.CurrentLanguage)
		{
		case LANGS.english:
			LocalizationManager.CurrentLanguage = "English";
			break;
		case LANGS.russian:
			LocalizationManager.CurrentLanguage = "Russian";
			break;
		}

		// Power is in tenths: 7 gives a volume of 0.7.
		SoundManager.SetVolumeMusic(GlobalData.Instance.musicPower * 0.1f);
		SoundManager.SetVolumeSFX(GlobalData.Instance.soundPower * 0.1f);
		SoundManager.MuteMusic(GlobalData.Instance.isMusicMute);
		SoundManager.MuteSFX(GlobalData.Instance.isSoundMute);

		List<tk2dSpriteCollectionData> dungeonCollections = new List<tk2dSpriteCollectionData>();
		foreach (string id in new string[] {"Collection_dungeonItems", "Collection_dungeonIcons", "icons"})
		{
			sprDatas[id] = tk2dSystem.LoadResourceByName<tk2dSpriteCollectionData>(id);
			if (sprDatas[id] != null)
				dungeonCollections.Add(sprDatas[id]);
		}
		spriteCollectionLinks[COLLECTIONLINKS.Dungeon] = dungeonCollections;

		// The main menu builds the hero towers as it wakes, before any save slot is chosen.
		InitializeSpecs();
		AddSkillSpecs();
	}

	#endregion

	#region -----MENUS-----

	/// <summary>
	/// Menu ids whose menu class has another name. Any other id starting with "tip_" is a plain
	/// MenuTip, and every other id names its class.
	/// </summary>
	static readonly Dictionary<string, string> MenuClasses = new Dictionary<string, string>
	{
		{"LightInformer", "GameEventInformer"},
		{"tipCharge", "TipCharge"},
		{"tipKeyInfo", "MenuTip"},
		{"tipNewItem", "NewItemMenu"},
		{"tip_monsterInfo2", "UiMonsterTip"},
		{"tip_currentMorale", "MoraleMenu"},
		{"tip_howmuch", "HowMuchMenu"},
		{"TipBetaKey", "MenuBetaKey"},
		{"BuyMansionItem", "MansionNewItem"},
		{"NewHero", "NewHeroMenu"},
		{"GraveNotify", "MenuGrave"},
		{"MenuGameOver", "Menu_GameOver"},
		{"MenuGameOverWin", "Menu_GameOver"},
		{"MenuEndlessMode", "GameOverEndless"},
		{"greedyDoorMenu", "MenuGreedyDoor"},
		{"menu_chooseDungeon", "MenuChooseDungeon"},
		{"menu_finishedDungeon", "MenuFinishedDungeon"},
		{"menu_chooseEndlessMode", "MenuChooseDungeonEndless"},
		{"menu_armory", "MenuArmory"},
		{"MenuTrader", "MenuTraderGobb"},
		{"MenuBlacksmith", "MenuBlackSmitty"},
		{"Menu_EnchantItem", "MenuEnchantItem"},
		{"GamePauseMenu", "GameMenuOptions"},
		{"pay_mortar", "PayController"}
	};

	/// <summary>
	/// Spawns the menu from its pool and opens it with the table. A single menu is skipped while
	/// the same id is still shown. When the pool has no prefab for the id, one is made from the
	/// menu class and kept in the pool.
	/// </summary>
	public void AddMenu(string menuID, Hashtable h = null, bool isSingle = false, string poolID = "Menus")
	{
		if (isSingle && MenuHash.ContainsKey(menuID))
		{
			Transform shown = MenuHash[menuID] as Transform;
			if (shown != null && shown.gameObject.activeInHierarchy)
				return;
		}

		SpawnPool pool = PoolManager.Pools.ContainsKey(poolID) ? PoolManager.Pools[poolID] : PoolManager.Pools.Create(poolID);
		if (!pool.prefabs.ContainsKey(menuID))
		{
			string className;
			if (!MenuClasses.TryGetValue(menuID, out className))
				className = menuID.StartsWith("tip_") ? "MenuTip" : menuID;

			// The prefab stays inactive, so only its spawned copies wake.
			GameObject prefab = new GameObject(menuID);
			prefab.SetActive(false);
			prefab.transform.parent = pool.transform;
			prefab.AddComponent(className);
			pool.prefabs[menuID] = prefab.transform;
		}

		Transform menu = pool.Spawn(menuID, new Vector3(0f, 0f, 0f), Quaternion.identity);
		if (isSingle)
			MenuHash[menuID] = menu;

		// Menu_base and StartMenuHandler menus open through CoEnable; others open on OnSpawned.
		Menu_base menuBase = menu.GetComponent<Menu_base>();
		StartMenuHandler startMenu = menu.GetComponent<StartMenuHandler>();
		if (menuBase != null)
			menuBase.CoEnable(h);
		else if (startMenu != null)
			startMenu.CoEnable(h);
	}

	/// <summary>
	/// Both open the act summary after the delay; it reads from the statistics whether the game is
	/// finished.
	/// </summary>
	public void ShowActEndMenu(float delay)
	{
		Go.Wait(this, delay, _obj => AddMenu("ActOverMenu", null, true, "Menus"));
	}

	public void ShowActEndGameOverMenu(float delay)
	{
		Go.Wait(this, delay, _obj => AddMenu("ActOverMenu", null, true, "Menus"));
	}

	#endregion

	#region -----MAP EVENTS-----

	/// <summary>
	/// The handler runs when the map next opens; MapEvents clears the event after raising it.
	/// </summary>
	public void AddStartMapEvent(Action<WORLDTYPE> handler)
	{
		StartMapEvent += handler;
	}

	/// <summary>
	/// The handler runs on the next map opening that holds for a story dialog.
	/// </summary>
	public void AddStartDialogEvent(Action<WORLDTYPE> handler)
	{
		DialogMapEvent += handler;
	}

	#endregion

	#region -----ITEMS-----

	/// <summary>
	/// A new item of the class the id names, or null when no item class has that name.
	/// </summary>
	public ItemData ReturnNewItem(string id)
	{
		Type type = typeof(GlobalController).Assembly.GetType(id);
		if (type == null || !typeof(ItemData).IsAssignableFrom(type))
			return null;

		return (ItemData)Activator.CreateInstance(type);
	}

	/// <summary>
	/// Unique items register themselves by id when made, so the registered one is returned and a
	/// new one is made only for an id not registered yet.
	/// </summary>
	public RawGameItem ReturnNewItemRaw(string id)
	{
		RawGameItem item;
		if (RawGameItem.allItems.TryGetValue(id, out item))
			return item;

		Type type = typeof(GlobalController).Assembly.GetType(id);
		if (type == null || type.IsAbstract || !typeof(RawGameItem).IsAssignableFrom(type))
			return null;

		return (RawGameItem)Activator.CreateInstance(type);
	}

	#endregion

	#region -----SERVER-----

	/// <summary>
	/// Sends the hero name with the player's seed, signed with the secret key; the high score
	/// tablet finds the player's row by both.
	/// </summary>
	public IEnumerator PostScore(string heroName)
	{
		GlobalData.Instance.nameID = heroName;
		GlobalData.Instance.Save();

		string seed = GlobalData.Instance.RandomIDSeed.ToString();
		WWW post = new WWW(addScoreUrl + "name=" + Uri.EscapeDataString(heroName) + "&score=" + seed + "&hash=" + Md5Sum(heroName + seed + secretKey));
		yield return post;

		if (post.error != null)
			Debug.Log("There was an error posting the high score: " + post.error);
	}

	/// <summary>
	/// Offers a new beta key to the key server. The key is kept only when the server answers "OK".
	/// </summary>
	public IEnumerator PostKey(int key)
	{
		WWWForm form = new WWWForm();
		form.AddField("key", key);
		form.AddField("id", GlobalData.Instance.RandomIDSeed);
		form.AddField("hash", Md5Sum(key.ToString() + secretKey));
		WWW post = new WWW(keyServerUrl + "AddKey.php", form);
		yield return post;

		if (post.error == null && post.text == "OK")
		{
			GlobalData.Instance.betaKeys.Add(key.ToString());
			GlobalData.Instance.Save();
		}
		else
		{
			Debug.Log("The key server refused key " + key + ": " + (post.error ?? post.text));
		}
	}

	/// <summary>
	/// Checks every kept key with the key server. A key the server does not confirm with "OK" is
	/// dropped, and the keys count as uploaded only when every key was confirmed.
	/// </summary>
	public IEnumerator CoUpdateKeys()
	{
		List<string> keys = new List<string>(GlobalData.Instance.betaKeys);
		bool allConfirmed = true;

		for (int i = 0; i < keys.Count; i++)
		{
			WWWForm form = new WWWForm();
			form.AddField("key", keys[i]);
			form.AddField("id", GlobalData.Instance.RandomIDSeed);
			form.AddField("hash", Md5Sum(keys[i] + secretKey));
			WWW post = new WWW(keyServerUrl + "CheckKey.php", form);
			yield return post;

			if (post.error != null || post.text != "OK")
			{
				allConfirmed = false;
				GlobalData.Instance.betaKeys.Remove(keys[i]);
			}
		}

		GlobalData.Instance.uploadedBetaKeys = allConfirmed && keys.Count > 0;
		GlobalData.Instance.Save();
	}

	static string Md5Sum(string text)
	{
		using (MD5 md5 = MD5.Create())
		{
			byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text));
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < hash.Length; i++)
				sb.Append(hash[i].ToString("x2"));
			return sb.ToString();
		}
	}

	#endregion
}
