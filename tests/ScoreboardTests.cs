/*
 * Tests the high-score system in two ways. One is the test panel: typing into fields at fixed
 * screen rectangles and clicking named buttons. The other is calling CheckForHighScore directly.
 * Results are read from printed output, from the text meshes in the high-scores screen's rows,
 * from the scroller height, and from the network buttons' textures and arrow position. Scores
 * persist in the PlayerPrefs file that Host.Build sets, so a later Scene.Build sees them.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ScoreboardTests
{
	[Fact]
	public void TheTestPanelSubmitsLogsShowsAndAuthenticates()
	{
		Host.Build();
		// Level "7.9" comes back as 7 in the arcade logs. One arcade submit fills all three arcade
		// boards with 2468, 4936 and 7404, that is one, two and three times the score.
		Press("7.9", "2468", "125.3", "Submit Campaign", "Submit Arcade");
		string output = Press(null, null, null, "Log", "Show OF");
		// The campaign entry's second field is matched loosely with \d+.
		Assert.Matches(@"(?m)^CAMPAIGN: 2468,\d+;0,0;", output);
		Assert.Contains("ARCADE_SPEED: 2468,7,125.3;0,0,0;", output);
		Assert.Contains("ARCADE_AGILITY: 4936,7,125.3;0,0,0;", output);
		Assert.Contains("ARCADE_CONFIDENCE: 7404,7,125.3;0,0,0;", output);
		Assert.Matches(@"OpenFeint leaderboard CAMPAIGN: [^\n]*\b2468\b", output);
		output = Press(null, null, null, "Auth GC");
		Assert.Contains("GameCenter: asked to authenticate", output);
		// After GameCenter authenticates, a new campaign score of 1357 shows on the GameCenter
		// board but not on the OpenFeint one.
		output = Press(null, "1357", null, "Submit Campaign") + Press(null, null, null, "Show GC", "Show OF");
		Assert.Matches(@"GameCenter leaderboard CAMPAIGN: [^\n]*\b1357\b", output);
		Assert.DoesNotMatch(@"OpenFeint leaderboard CAMPAIGN: [^\n]*\b1357\b", output);
	}

	[Fact]
	public void TheScreenShowsAHeaderAndTheNonZeroScoresOfEachBoardWithScores()
	{
		Scene scene = Host.Build();
		scene.scoreboard.CheckForHighScore(new HighScore(12345, 7), GameMode.CAMPAIGN);
		scene.scoreboard.CheckForHighScore(new HighScore(500, 3), GameMode.CAMPAIGN);
		scene.scoreboard.CheckForHighScore(new ArcadeHighScore(900, 2, 125.3f), GameMode.ARCADE_AGILITY);
		scene.highScoresScreen.SetActive(true);
		// Only boards holding scores get a header. Rows show a two-digit rank, a two-digit level
		// and a comma-grouped score, and arcade rows add the time: 125.3 s shows as 2:05.3.
		Assert.Equal(new[] { "Campaign", "01 07 12,345", "02 03 500", "Agility", "01 02 900 2:05.3" }, Rows(scene));
		Assert.Equal(36, Height(scene));
	}

	[Fact]
	public void TouchingANetworkButtonMakesItCurrentAndMovesTheArrowUnderIt()
	{
		Scene scene = Host.Build();
		Host.Run(1);
		string output = Host.Output(() => scene.online.gameCenterButton.SendMessage("OnTouch"));
		Assert.Equal(GameNetwork.GAMECENTER, scene.scoreboard.currentGameNetwork);
		Assert.Equal("OPENFEINT off, GAMECENTER on, 5.513362", Shown(scene.online));
		Assert.Contains("GameCenter: asked to authenticate", output);
		scene.online.openFeintButton.SendMessage("OnTouch");
		Assert.Equal(GameNetwork.OPENFEINT, scene.scoreboard.currentGameNetwork);
		Assert.Equal("OPENFEINT on, GAMECENTER off, 1.264164", Shown(scene.online));
	}

	[Fact]
	public void ARestartedGameShowsTheSavedScores()
	{
		Host.Build();
		Press("7", "12345", "125.3", "Submit Arcade");
		// A second Scene.Build without Host.Build keeps the same PlayerPrefs path, so the scores
		// saved above are loaded.
		Scene scene = Scene.Build();
		scene.highScoresScreen.SetActive(true);
		Assert.Equal(new[] { "Speed", "01 07 12,345 2:05.3", "Agility", "01 07 24,690 2:05.3", "Confidence", "01 07 37,035 2:05.3" }, Rows(scene));
	}

	[Fact]
	public void AScoreThatDoesNotMakeAFullBoardIsDroppedAndTiesGoBelow()
	{
		Scene scene = Host.Build();
		for (int i = 1; i <= 10; i++) scene.scoreboard.CheckForHighScore(new HighScore(i * 10, i), GameMode.CAMPAIGN);
		// With ten scores from 10 to 100 the board is full. The score 5 ranks below all of them
		// and is dropped, and the tie at 10 goes below the existing 10, so it is dropped too. The
		// tie at 50 goes after the old 50 and pushes the old 10 off the end.
		scene.scoreboard.CheckForHighScore(new HighScore(5, 11), GameMode.CAMPAIGN);
		scene.scoreboard.CheckForHighScore(new HighScore(10, 12), GameMode.CAMPAIGN);
		scene.scoreboard.CheckForHighScore(new HighScore(50, 13), GameMode.CAMPAIGN);
		List<HighScore> scores = scene.scoreboard.scoreboards[GameMode.CAMPAIGN].highScores;
		Assert.Equal("100,10;90,9;80,8;70,7;60,6;50,5;50,13;40,4;30,3;20,2", string.Join(";", scores));
	}

	[Fact]
	public void ShowingTheScreenAgainReplacesItsRows()
	{
		Scene scene = Host.Build();
		scene.scoreboard.CheckForHighScore(new HighScore(300, 1), GameMode.CAMPAIGN);
		scene.highScoresScreen.SetActive(true);
		// A score added while the screen is shown appears only after the screen is shown again.
		// Showing it again replaces the rows rather than adding to them.
		scene.scoreboard.CheckForHighScore(new HighScore(200, 2), GameMode.CAMPAIGN);
		scene.highScoresScreen.SetActive(false);
		scene.highScoresScreen.SetActive(true);
		Host.Run(1);
		Assert.Equal(new[] { "Campaign", "01 01 300", "02 02 200" }, Rows(scene));
		Assert.Equal(20, Height(scene));
	}

	// Types into the panel's level, score and time fields (null leaves one), clicks, runs a frame.
	static string Press(string level, string score, string time, params string[] buttons)
	{
		return Host.Output(() =>
		{
			if (level != null) Engine.Type(new Rect(10, 140, 100, 20), level);
			if (score != null) Engine.Type(new Rect(10, 170, 100, 20), score);
			if (time != null) Engine.Type(new Rect(10, 200, 100, 20), time);
			foreach (string button in buttons) Engine.Click(button);
			// The typing and clicks come before the single frame, and the output of that frame is
			// captured as well.
			Host.Run(1);
		});
	}

	static string[] Rows(Scene scene)
	{
		// Each child of the screen is a row whose text meshes are joined with spaces, in child
		// order.
		return scene.highScoresScreen.transform.Cast<Transform>().Select(row => string.Join(" ", row.Cast<Transform>().Select(t => t.GetComponent<TextMesh>().text))).ToArray();
	}

	static float Height(Scene scene)
	{
		return scene.highScoresScreen.GetComponent<ScoreboardHighScores>().scrollerGameObject.GetComponent<Scroller>().height;
	}

	static string Shown(ScoreboardOnline online)
	{
		return online.openFeintButton.gameObject.renderer.material.mainTexture.name + ", " + online.gameCenterButton.gameObject.renderer.material.mainTexture.name + ", " + online.arrow.localPosition.x;
	}
}
