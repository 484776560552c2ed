using System;

/// <summary>
/// Score types that Scores.AddScore takes, beside the plain strings its callers pass.
/// </summary>
[Serializable]
public class ScoreType
{
	[NonSerialized] public static string CREATED_SEED			= "CreatedSeed";
	[NonSerialized] public static string CREATED_BONUS_SEED		= "CreatedBonusSeed";
	[NonSerialized] public static string PERFECT_BLOOM			= "PerfectBloom";
	[NonSerialized] public static string HYPER_BLOOM			= "HyperBloom";
	[NonSerialized] public static string FINAL_BLOOM			= "FinalBloom";
}
