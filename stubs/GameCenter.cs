// Stands in for the Game Center online leaderboard service (a sign-in service that can't be had
// here): it writes that it was asked to authenticate the player, keeps the scores reported to it
// and writes a leaderboard out when asked to show it.
using UnityEngine;

public static class GameCenter
{
	private static OnlineLeaderboards _leaderboards = new OnlineLeaderboards("GameCenter");

	public static void Authenticate()
	{
		Debug.Log("GameCenter: asked to authenticate the local player");
	}

	public static void ReportScore(string leaderboardId, long score) { _leaderboards.Submit(leaderboardId, score); }

	public static void ShowLeaderboard(string leaderboardId) { _leaderboards.Show(leaderboardId); }
}
