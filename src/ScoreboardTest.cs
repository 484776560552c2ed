/*
 * A debug panel drawn each frame with immediate-mode GUI. Three text fields, each limited to 10
 * characters, hold level, score and time. Buttons log scores, submit test high scores, open a
 * leaderboard or switch the current network to Game Center.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public partial class ScoreboardTest : MonoBehaviour
{
	private ScoreboardController _scoreboard;
	
	private String score = "10";
	private String time = "10.5";
	private String level = "1";
	
	public virtual void Start()
	{
		_scoreboard = ScoreboardController.instance;
	}
	
	public virtual void OnGUI()
	{
		level = GUI.TextField(new Rect(10, 140, 100, 20), level, 10);
		score = GUI.TextField(new Rect(10, 170, 100, 20), score, 10);
		time = GUI.TextField(new Rect(10, 200, 100, 20), time, 10);
		
		if (GUI.Button (new Rect (10,70,50,30), "Log")) {
			_scoreboard.LogScores();
		}
		if (GUI.Button (new Rect (10,230,150,30), "Submit Campaign")) {
			// Campaign entries ignore the level field and use a random level from 0 to 29.
			_scoreboard.CheckForHighScore(new HighScore(UnityBuiltins.parseInt(score), UnityEngine.Random.Range(0, 30)), GameMode.CAMPAIGN);
		}
		if (GUI.Button (new Rect (10,260,150,30), "Submit Arcade")) {
			// One score goes to each arcade mode, using the entered score times 1, 2 and 3. The
			// level is parsed as a float and then truncated.
			_scoreboard.CheckForHighScore(new ArcadeHighScore(UnityBuiltins.parseInt(score), (int)UnityBuiltins.parseFloat(level), UnityBuiltins.parseFloat(time)), GameMode.ARCADE_SPEED);
			_scoreboard.CheckForHighScore(new ArcadeHighScore(UnityBuiltins.parseInt(score) * 2, (int)UnityBuiltins.parseFloat(level), UnityBuiltins.parseFloat(time)), GameMode.ARCADE_AGILITY);
			_scoreboard.CheckForHighScore(new ArcadeHighScore(UnityBuiltins.parseInt(score) * 3, (int)UnityBuiltins.parseFloat(level), UnityBuiltins.parseFloat(time)), GameMode.ARCADE_CONFIDENCE);

		}
		if (GUI.Button (new Rect (10,350,150,30), "Show OF")) {
			_scoreboard.ShowDefaultOpenFeintLeaderboard();
		}
		if (GUI.Button (new Rect (10,380,150,30), "Show GC")) {
			_scoreboard.ShowDefaultGameCenterLeaderboard();
		}
		if (GUI.Button (new Rect (10,410,150,30), "Auth GC")) {
			_scoreboard.currentGameNetwork = GameNetwork.GAMECENTER;
		}
	}
	
}
