using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Scene controller of the mansion: keeps the gold bar and shows each furniture piece as owned or
/// locked. Set in OnEnable and cleared in OnDisable.
/// </summary>
public class MansionController : MonoBehaviour
{
	public static MansionController Instance;

	/// <summary>
	/// A piece of the scene and the mansion item it shows.
	/// </summary>
	[System.Serializable]
	public class MansionPiece
	{
		public string mansionItemID;
		public MansionGameItem piece;
	}

	[SerializeField]
	private BarController bar_gold;

	[SerializeField]
	private List<MansionPiece> pieces = new List<MansionPiece>();

	void OnEnable()
	{
		Instance = this;
	}

	void OnDisable()
	{
		Instance = null;
	}

	void Start()
	{
		bar_gold.INI_BAR(DataController.CurrentData.gameStatistics.data.coins);
		for (int i = 0; i < pieces.Count; i++)
		{
			if (IsOwned(pieces[i]))
				pieces[i].piece.Unhided();
		}
		CheckStatus();
	}

	/// <summary>
	/// As on the map: the bar gets the change and the balance before it, so the coins change after
	/// the call.
	/// </summary>
	public void AddCoins(int val)
	{
		bar_gold.ChangeGoldBarVal(val, DataController.CurrentData.gameStatistics.data.coins, bar_gold.transform.position - new Vector3(0, 0, 10));
		DataController.CurrentData.gameStatistics.data.coins += val;
	}

	/// <summary>
	/// Re-tints the pieces not owned yet, as the coins now cover their price or not. A piece just
	/// bought is left for its own Unhide.
	/// </summary>
	public void CheckStatus()
	{
		for (int i = 0; i < pieces.Count; i++)
		{
			if (!IsOwned(pieces[i]))
				pieces[i].piece.Hided();
		}
	}

	bool IsOwned(MansionPiece p)
	{
		return MansionItem.MansionItemsDict[p.mansionItemID].MansionItemStatus == MANSIONITEMSTATUS.alreadyHave;
	}
}
