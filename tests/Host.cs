using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// What the tests share: the engine is one static host, so tests run one at a time, each on a newly
/// built scene with its own saved-data file.
/// </summary>
public static class Host
{
	public static Scene Build(int gemCount = 0)
	{
		PlayerPrefs.path = Path.GetTempFileName();
		File.Delete(PlayerPrefs.path);
		UnityEngine.Random.InitState(1);
		Scene scene = Scene.Build();
		scene.game.gemCount = gemCount;
		return scene;
	}

	public static void Run(int frames)
	{
		for (int i = 0; i < frames; i++) Engine.Frame();
	}

	// What the game printed while the action ran.
	public static string Output(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try { action(); }
		finally { Console.SetOut(console); }
		return output.ToString();
	}
}
