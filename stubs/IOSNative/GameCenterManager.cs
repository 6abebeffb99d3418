// Stand-in for Game Center (GameCenterManager) of the iOS native plug-in: no player is signed in here.
using System.Collections.Generic;
using UnityEngine;

public static class GameCenterManager
{
	public static List<string> RequestedLeaderboards = new List<string>();

	public static void ShowLeaderboard(string leaderboardId)
	{
		RequestedLeaderboards.Add(leaderboardId);
		Debug.Log("[Game Center] no player signed in; leaderboard " + leaderboardId + " not shown");
	}
}
