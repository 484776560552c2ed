using System;
using UnityEngine;

/// <summary>
/// The host's part: builds the scene, runs frames, delivers the player's typing, clicks and touches,
/// and prints what the game shows.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Scene scene = Scene.Build();
		Run(300);
		PrintBoard(scene.board, scene.game.radius);
		Console.WriteLine("Score: " + scene.scores.score);

		Engine.Type(new Rect(10, 140, 100, 20), "7");
		Engine.Type(new Rect(10, 170, 100, 20), "12345");
		Engine.Type(new Rect(10, 200, 100, 20), "125.3");
		Engine.Click("Submit Campaign");
		Engine.Click("Submit Arcade");
		Run(1);
		Engine.Click("Log");
		Engine.Click("Show OF");
		Run(1);
		scene.online.gameCenterButton.SendMessage("OnTouch");
		Engine.Click("Show GC");
		Run(1);
		scene.highScoresScreen.SetActive(true);
		foreach (Transform row in scene.highScoresScreen.transform)
		{
			string line = "";
			foreach (Transform text in row) line += ((TextMesh)text.GetComponent(typeof(TextMesh))).text + "  ";
			Console.WriteLine(line);
		}
	}

	static void Run(int frames)
	{
		for (int i = 0; i < frames; i++) Engine.Frame();
	}

	// One line a row of hexes: a gem's colour, O for a hole, . for an empty hex.
	static void PrintBoard(Board board, int radius)
	{
		for (int v = radius; v >= -radius; v--)
		{
			string line = new string(' ', Math.Abs(v));
			for (int u = -radius; u <= radius; u++)
			{
				if (Math.Abs(u + v) > radius) continue;
				Hex hex = new Hex(u, v);
				line += board.GetGem(hex) ? board.GetGem(hex).color_id.ToString() : board.GetCell(hex) ? "O" : ".";
				line += " ";
			}
			Console.WriteLine(line);
		}
	}
}
