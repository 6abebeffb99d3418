/*
 * Holds each map block's saved state and drives its behaviour on the world map. Blocks get
 * sequential ids in Awake order and match their MapBlockData by id in MapEvents.AllBlocksData,
 * creating a record if none exists. ShowUpAnimation drops a block into view and marks it
 * activated. LoadBlockData restores goods and replays the animation for blocks already activated.
 * Clicking a block with goods left shakes it, spawns a pickup and credits the matching currency.
 */
using UnityEngine;
using PathologicalGames;
using System;
using System.Collections.Generic;

public class MapBlockData
{
	public bool isActivated;

	public int id;

	public int stars;

	public int goods;

	public bool landsOpen;

	public bool isChestOpened;

	public bool isQuestFinished;

	public bool isLearnedSpell;

	public bool isPortalOpened;

	public bool isTower;

	/// <summary>
	/// Ids of finished actions, filled by subclasses such as MapBlockBoss.
	/// </summary>
	public List<string> finishEventsList = new List<string>();

	public MapBlockData(){}

	public MapBlockData(bool isActivated, int id)
	{
		this.isActivated = isActivated;
		this.id = id;
	}
}

public class MapBlock : MonoBehaviour {

	/// <summary>
	/// Shared counter across all blocks. It is never reset here, so ids depend on how many blocks
	/// have run Awake since it started at 0.
	/// </summary>
	public static int id = 0;

	public int _id;

	[SerializeField]
	public bool dontDeactivateAtStart = false;

	[SerializeField]
	protected Transform _selfTransform;

	[SerializeField]
	protected bool shaking = false;

	[SerializeField]
	private float shakeAmplitude;

	[SerializeField]
	public MapBlockData _mapBlockData;

	[SerializeField]
	public DungeonData data;

	private bool isClickedB = false;

	/// <summary>
	/// Grows by 0.3 for each activated block that LoadBlockData restores.
	/// </summary>
	public static float TimeLoader = 0.2f;

	[SerializeField]
	private int amountOfgoods = 0;

	[SerializeField]
	private MAPBLOCKGOODTYPE typeGood;

	private GameObject ResourceMapPrefab;

	[SerializeField]
	protected List<MapBlock> linkedBlocks = new List<MapBlock>();

	[SerializeField]
	protected List<tk2dBaseSprite> blockSprites = new List<tk2dBaseSprite>();

	public List<string> finishActions = new List<string>();

	public List<string> TriggersAfterGameOver = new List<string>();

	/// <summary>
	/// Returns true when any linked block is still not activated. An empty list returns false.
	/// </summary>
	public bool CheckClosedLinked()
	{

		for (int i = 0; i < linkedBlocks.Count; i++) {

			MapBlock block = linkedBlocks[i];

			if(!block._mapBlockData.isActivated)
			{
				return true;
			}
		}

		return false;
	}

	protected virtual void Awake()
	{
		_id = id;
		id++;

		// The block hides itself first, so a newly created record below always starts with
		// isActivated false.
		gameObject.SetActive (false);

		MapBlockData t = MapEvents.Instance.AllBlocksData.Find(delegate(MapBlockData mp) {
			return mp.id == _id;
		});

		if (t == null) {

			_mapBlockData = new MapBlockData (gameObject.activeSelf, _id);
			MapEvents.Instance.AllBlocksData.Add (_mapBlockData);

			_mapBlockData.goods = amountOfgoods;

		} else {
			_mapBlockData = t;
		}
	}

	void Update()
	{
		
		if (Input.GetMouseButtonDown (0)) {
			
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			
			RaycastHit hit;

			if (Physics.Raycast (ray, out hit, Mathf.Infinity))
			{

				GameObject go = hit.collider.gameObject;

				if(go==gameObject)
				{

					if(isClickedB)
						return;


					// The click flag ignores further clicks for 0.26 seconds.
					if(amountOfgoods != 0)
						GiveGood();

					isClickedB = true;

					Go.Wait(this, 0.26f, delegate(AbstractGoTween _o) {
						isClickedB = false;
					});
				}

			}

		}
	}

	public virtual void InitializeBlock()
	{
		// virtual
	}

	public virtual void ShowUpAnimation(bool playsound = false)
	{
		gameObject.SetActive (true);

		if(playsound)
			SoundManager.PlaySFX(new string[] {"block_fly_01", "block_fly_02", "block_fly_03", "block_fly_04", "block_fly_05"}[UnityEngine.Random.Range(0, 5)]);

		// The block is lifted 200 units and made transparent, then tweened back down 200 units and
		// faded in.
		_selfTransform.position += new Vector3 (0, 200f, 0);

		for (int i = 0; i < blockSprites.Count; i++) {
			blockSprites[i].color = new Color(blockSprites[i].color.r, blockSprites[i].color.g, blockSprites[i].color.b, 0);
		
		}

		for (int i = 0; i < blockSprites.Count; i++) {
			// The relative colour tween adds alpha 1 to the zero alpha set above, keeping each
			// sprite's RGB.
			Go.to(blockSprites[i], 0.4f, new GoTweenConfig().tk2dColorProp(new Color(0f, 0f, 0f, 1f), true).setEaseType(GoEaseType.SineIn));
		}

		Go.to (_selfTransform, 0.6f, new GoTweenConfig().setEaseType(GoEaseType.BackInOut).position(new Vector3(0, -200f, 0), true).onComplete(ShowUpEvent));

		// isActivated is set immediately, before the 0.6 second drop finishes.
		_mapBlockData.isActivated = true;

		if (shaking) {
			Go.Wait (this, 1, delegate(AbstractGoTween obj) {
				Shake();
			});
		}
	}

	protected virtual void ShowUpEvent(AbstractGoTween g)
	{
		if (shaking) {
			Shake();
		}
	}

	protected void Shake()
	{
		GoTweenConfig config = new GoTweenConfig ().setEaseType (GoEaseType.Linear).setIterations (-1, GoLoopType.PingPong).vector3Prop ("localPosition", new Vector3 (0, shakeAmplitude, 0), true).setIsTo ();
		// The int overload of Random.Range gives 4 or 5 seconds per swing. The loop is endless.
		var tween = new GoTween (_selfTransform, (float)UnityEngine.Random.Range(4, 6), config);
		tween.autoRemoveOnComplete = true;
		Go.addTween (tween);
	}

	public virtual void SaveBlockData()
	{
		_mapBlockData.goods = amountOfgoods;
	}

	public void LoadBlockData()
	{
		// Assumes Awake has already created or found a record with this id.
		_mapBlockData = MapEvents.Instance.AllBlocksData.Find (delegate(MapBlockData item) {
			return item.id == _id;
		});

		amountOfgoods = _mapBlockData.goods;

		if (_mapBlockData.isActivated) {
			MapBlock.TimeLoader += 0.3f;
		}

		initializeAfterLoad();
	}

	protected virtual void initializeAfterLoad()
	{
		if (_mapBlockData.isActivated) {
			ShowUpAnimation(false);
		}
	}

	private void GiveGood()
	{
		if (ResourceMapPrefab == null) {
			ResourceMapPrefab = Resources.Load("ResourceMap") as GameObject;
		}

		// Falls back to this block's own transform if none was assigned.
		if (_selfTransform == null) {
			_selfTransform = transform;
		}

		Go.to (_selfTransform, 0.25f,
		       new GoTweenConfig ().shake (new Vector3 (10, 10, 0), GoShakeType.Position, 1, false));

		// The count is saved after each pickup.
		amountOfgoods--;
		SaveBlockData ();

		Transform good = PathologicalGames.PoolManager.Pools ["Objectss"].Spawn (ResourceMapPrefab, transform.position, Quaternion.identity);
		good.position = transform.position + new Vector3 (0, 30, 0);
		good.GetComponent<BlackSmithFader>().INI ("1", typeGood.ToString());

		// Goods types other than these three only spawn the pickup visual.
		switch (typeGood) {
			case MAPBLOCKGOODTYPE.ico_gold:
					ControllerGlobalMap.Instance.AddCoins (1);
				break;

			case MAPBLOCKGOODTYPE.item_greenCrystal:
					ControllerGlobalMap.Instance.AddGreenCrystals(1);
					SoundManager.PlaySFX("Drop_Gem_02");
				break;

			case MAPBLOCKGOODTYPE.item_redCrystal:
					ControllerGlobalMap.Instance.AddRedCrystals(1);
					SoundManager.PlaySFX("Drop_Gem_02");
				break;
		}
	}
}
