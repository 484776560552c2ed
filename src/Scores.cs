/*
 * AddScore looks a score type up in POINTS, multiplies it by the multiplier and adds the result to
 * score, then queues a callout of those points at the gem.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// On Game's object: the running score.
/// </summary>
[System.Serializable]
public class Scores : MonoBehaviour
{
	public int score;
	
	private static Dictionary<string, int> POINTS = new Dictionary<string, int>
	{
		{ "ClearedGem",					10 },
		{ "ClearedBonusGem",			50 },
		{ "CrushedGem",					20 },
		{ "ExplodedGem",				15 },
		{ "LuckyCatch",					100 },
		{ ScoreType.CREATED_SEED,		10 },
		{ ScoreType.CREATED_BONUS_SEED,	30 },
		{ ScoreType.PERFECT_BLOOM,		500 },
		{ ScoreType.HYPER_BLOOM,		1000 },
		{ ScoreType.FINAL_BLOOM,		5000 }
	};
	
	// A null gem scores without a callout.
	public virtual void AddScore(string type, Gem gem, int multiplier)
	{
		// A type missing from POINTS throws KeyNotFoundException.
		int points = POINTS[type] * multiplier;
		
		score += points;
		
		// A destroyed gem also tests false here.
		if(gem) new ActionScoreCallout(gem, points).Queue();
	}
}
