using System.Collections.Generic;

/// <summary>
/// One local board: always SIZE scores, best first; empty places hold zero scores, which the
/// screens skip. Arcade boards hold ArcadeHighScores only.
/// </summary>
[System.Serializable]
public class ScoreboardInfo
{
	public const int SIZE = 10;
	
	public List<HighScore> highScores = new List<HighScore>();
	
	public ScoreboardInfo(bool arcade)
	{
		while (highScores.Count < SIZE) highScores.Add(arcade ? new ArcadeHighScore(0, 0, 0) : new HighScore(0, 0));
	}
}
