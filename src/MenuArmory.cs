using UnityEngine;
using System.Collections;

/// <summary>
/// The armory, opened from the map as "menu_armory": a weapons page and an artifacts page, one
/// shown at a time, each listening for the buy and equip buttons while it is enabled.
/// </summary>
public class MenuArmory : Menu_base
{
	public static MenuArmory Instance;

	/// <summary>
	/// The slot last selected on either page; buy and equip act on it.
	/// </summary>
	public static MenuArmoryItemSlot slot;

	[SerializeField]
	private MenuArmoryWeapons page_weapons;
	[SerializeField]
	private MenuArmoryArtifacts page_artifacts;

	protected override void OnEnable()
	{
		base.OnEnable();
		Instance = this;
		Messenger.AddListener("event_armoryWeapons", event_armoryWeapons);
		Messenger.AddListener("event_armoryArtifacts", event_armoryArtifacts);
		Messenger.AddListener("event_exitMenuArmory", event_exitMenuArmory);
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		Instance = null;
		Messenger.RemoveListener("event_armoryWeapons", event_armoryWeapons);
		Messenger.RemoveListener("event_armoryArtifacts", event_armoryArtifacts);
		Messenger.RemoveListener("event_exitMenuArmory", event_exitMenuArmory);
	}

	/// <summary>
	/// Opens on the weapons page with nothing selected.
	/// </summary>
	protected override void INI(Hashtable h)
	{
		base.INI(h);
		slot = null;
		event_armoryWeapons();
	}

	public void SelectItem(MenuArmoryItemSlot _slot)
	{
		slot = _slot;
	}

	/// <summary>
	/// Shakes the menu sideways; it ends where it started.
	/// </summary>
	public void NotEnoughCoins()
	{
		Go.to(obj_menu.transform, 0.05f, new GoTweenConfig()
			.localPosition(new Vector3(10f, 0f, 0f), true)
			.setEaseType(GoEaseType.Linear)
			.setIterations(4, GoLoopType.PingPong));
	}

	void event_armoryWeapons()
	{
		page_artifacts.gameObject.SetActive(false);
		page_weapons.gameObject.SetActive(true);
		page_weapons.INI();
	}

	void event_armoryArtifacts()
	{
		page_weapons.gameObject.SetActive(false);
		page_artifacts.gameObject.SetActive(true);
		page_artifacts.INI();
	}

	void event_exitMenuArmory()
	{
		Exit();
	}
}
