using System;

[System.Serializable]
public class HighScore
{
	public int score;
	public int level;
	
	public HighScore(int score, int level)
	{
		this.score = score;
		this.level = level;
	}
	
	// The saved form of a score, "score,level"; ArcadeHighScore adds ",time".
	public override String ToString()
	{
		return score + "," + level;
	}
}
