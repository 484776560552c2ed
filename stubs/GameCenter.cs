// Stands in for the Game Center online leaderboard service: it writes that it was asked to
// authenticate the player, keeps the scores reported to it, per leaderboard, and writes a
// leaderboard out when asked to show it.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class GameCenter
{
	private static Dictionary<string, List<long>> _leaderboards = new Dictionary<string, List<long>>();

	public static void Authenticate()
	{
		Debug.Log("GameCenter: asked to authenticate the local player");
	}

	public static void ReportScore(string leaderboardId, long score)
	{
		if (!_leaderboards.ContainsKey(leaderboardId)) _leaderboards[leaderboardId] = new List<long>();
		_leaderboards[leaderboardId].Add(score);
	}

	public static void ShowLeaderboard(string leaderboardId)
	{
		List<long> scores = new List<long>(_leaderboards.GetValueOrDefault(leaderboardId, new List<long>()));
		scores.Sort((a, b) => b.CompareTo(a));
		Debug.Log("GameCenter leaderboard " + leaderboardId + ": " + string.Join(", ", scores));
	}
}
