using System;
using System.Collections.Generic;

[System.Serializable]
public class Localization
{
	private static Dictionary<String, String> _texts = new Dictionary<String, String>()
	{
		{ "campaign_local", "Campaign" },
		{ "speed_local", "Speed" },
		{ "agility_local", "Agility" },
		{ "confidence_local", "Confidence" }
	};
	
	// The text of a key; a key without a text shows as itself.
	public static String Do(String key)
	{
		return _texts.GetValueOrDefault(key, key);
	}
}
