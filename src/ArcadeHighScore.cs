/*
 * Adds the run's time to a high score, saved as "score,level,time" with a dot decimal in every
 * culture.
 */
using System;
using System.Globalization;

[System.Serializable]
public class ArcadeHighScore : HighScore
{
	public float time;
	
	public ArcadeHighScore(int score, int level, float time) : base(score, level)
	{
		this.time = time;
	}
	
	public override String ToString()
	{
		return base.ToString() + "," + time.ToString(CultureInfo.InvariantCulture);
	}
}
