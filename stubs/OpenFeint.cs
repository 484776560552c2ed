// Stands in for the OpenFeint online leaderboard service: it keeps the scores submitted to it, per
// leaderboard, and writes a leaderboard out when asked to show it.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class OpenFeint
{
	private static Dictionary<string, List<long>> _leaderboards = new Dictionary<string, List<long>>();

	public static void SubmitScore(string leaderboardId, long score)
	{
		if (!_leaderboards.ContainsKey(leaderboardId)) _leaderboards[leaderboardId] = new List<long>();
		_leaderboards[leaderboardId].Add(score);
	}

	public static void ShowLeaderboard(string leaderboardId)
	{
		List<long> scores = new List<long>(_leaderboards.GetValueOrDefault(leaderboardId, new List<long>()));
		scores.Sort((a, b) => b.CompareTo(a));
		Debug.Log("OpenFeint leaderboard " + leaderboardId + ": " + string.Join(", ", scores));
	}
}
