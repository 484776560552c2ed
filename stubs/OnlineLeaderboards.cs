// Part of the stand-ins for the online leaderboard services (OpenFeint.cs, GameCenter.cs): what one
// service keeps, the scores submitted to each of its leaderboards, written out best first when shown.
using System.Collections.Generic;
using UnityEngine;

public class OnlineLeaderboards
{
	private string _service;
	private Dictionary<string, List<long>> _leaderboards = new Dictionary<string, List<long>>();

	public OnlineLeaderboards(string service)
	{
		_service = service;
	}

	public void Submit(string leaderboardId, long score)
	{
		if (!_leaderboards.ContainsKey(leaderboardId)) _leaderboards[leaderboardId] = new List<long>();
		_leaderboards[leaderboardId].Add(score);
	}

	public void Show(string leaderboardId)
	{
		List<long> scores = new List<long>(_leaderboards.GetValueOrDefault(leaderboardId, new List<long>()));
		scores.Sort((a, b) => b.CompareTo(a));
		Debug.Log(_service + " leaderboard " + leaderboardId + ": " + string.Join(", ", scores));
	}
}
