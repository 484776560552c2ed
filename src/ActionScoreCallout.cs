/*
 * Pairs a gem with a score, on the default board channel.
 */
using UnityEngine;

[System.Serializable]
public class ActionScoreCallout : GameAction
{
	public Gem		gem;
	public int		score;
	
	public ActionScoreCallout(Gem gem, int score)
	{
		this.gem	= gem;
		this.score	= score;
	}
}
