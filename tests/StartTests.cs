/*
 * Runs Program.Main against a fresh saved-data file and checks its printed output: drum and bass
 * samples, a seven-row text board with twelve digits and one O, and a saved high-score row.
 */
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void TheExampleLaysOutTheBoardPlaysMusicAndShowsHighScores()
	{
		PlayerPrefs.path = Path.GetTempFileName();
		File.Delete(PlayerPrefs.path);
		string output = Host.Output(Program.Main);

		Assert.Contains("play Samples/Drums/", output);
		Assert.Contains("play Samples/Bassist/", output);
		// A board row is made only of cells, each a digit, dot or O followed by a space.
		MatchCollection rows = Regex.Matches(output, @"^ *([0-9.O] )+$", RegexOptions.Multiline);
		Assert.Equal(7, rows.Count);
		Assert.Equal(12, Regex.Matches(string.Concat(rows), "[0-9]").Count);
		Assert.Single(Regex.Matches(string.Concat(rows), "O"));
		Assert.Contains("01  07  37,035  2:05.3", output);
		Assert.DoesNotContain("Error", output);
	}
}
