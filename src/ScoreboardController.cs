using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Keeps the local boards (campaign and the three arcade modes), saved one PlayerPrefs string per
/// board, and hands every score on to the chosen online network, whose leaderboards are named
/// after the modes.
/// </summary>
[System.Serializable]
public partial class ScoreboardController : MonoBehaviour
{
	public static ScoreboardController instance;
	
	public Dictionary<GameMode, ScoreboardInfo> scoreboards = new Dictionary<GameMode, ScoreboardInfo>();
	
	private GameNetwork _currentGameNetwork = GameNetwork.OPENFEINT;
	
	public virtual void Awake()
	{
		instance = this;
		
		foreach (GameMode mode in new GameMode[] { GameMode.CAMPAIGN, GameMode.ARCADE_SPEED, GameMode.ARCADE_AGILITY, GameMode.ARCADE_CONFIDENCE })
		{
			scoreboards[mode] = new ScoreboardInfo(mode != GameMode.CAMPAIGN);
			CheckForSavedHighScores(mode);
		}
	}
	
	public virtual GameNetwork currentGameNetwork
	{
		get
		{
			return _currentGameNetwork;
		}
		
		set
		{
			_currentGameNetwork = value;
			if (value == GameNetwork.GAMECENTER) GameCenter.Authenticate();
		}
	}
	
	public virtual void CheckForHighScore(HighScore score, GameMode mode)
	{
		List<HighScore> scores = scoreboards[mode].highScores;
		// A tie goes below the score already there; a score that beats none is dropped.
		int i = scores.FindIndex(item => score.score > item.score);
		
		if (i >= 0)
		{
			scores.Insert(i, score);
			scores.RemoveAt(ScoreboardInfo.SIZE);
			PlayerPrefs.SetString("HighScores_" + mode, String.Join(";", scores));
			PlayerPrefs.Save();
		}
		
		if (currentGameNetwork == GameNetwork.OPENFEINT) OpenFeint.SubmitScore(mode.ToString(), score.score);
		else GameCenter.ReportScore(mode.ToString(), score.score);
	}
	
	public virtual bool CheckForSavedHighScores(GameMode mode)
	{
		String saved = PlayerPrefs.GetString("HighScores_" + mode);
		List<HighScore> scores = scoreboards[mode].highScores;
		
		if (saved != "")
		{
			scores.Clear();
			foreach (String item in saved.Split(';'))
			{
				String[] f = item.Split(',');
				int score = int.Parse(f[0], CultureInfo.InvariantCulture);
				int level = int.Parse(f[1], CultureInfo.InvariantCulture);
				scores.Add(f.Length > 2 ? new ArcadeHighScore(score, level, float.Parse(f[2], CultureInfo.InvariantCulture)) : new HighScore(score, level));
			}
		}
		
		return scores[0].score > 0;
	}
	
	public virtual void LogScores()
	{
		foreach (KeyValuePair<GameMode, ScoreboardInfo> board in scoreboards)
		{
			Debug.Log(board.Key + ": " + String.Join(";", board.Value.highScores));
		}
	}
	
	// The default leaderboard is the campaign's.
	public virtual void ShowDefaultOpenFeintLeaderboard()
	{
		OpenFeint.ShowLeaderboard(GameMode.CAMPAIGN.ToString());
	}
	
	public virtual void ShowDefaultGameCenterLeaderboard()
	{
		GameCenter.ShowLeaderboard(GameMode.CAMPAIGN.ToString());
	}
}
