/*
 * Plain data holder pairing a powerup type with a delay and a detonate flag.
 */
using UnityEngine;

[System.Serializable]
public class PowerupInfo
{
	public GemType type; // Type of powerup
	public int delay;
	public bool detonate;
	
	public PowerupInfo( GemType type, int delay, bool detonate )
	{
		this.type = type;
		this.delay = delay;
		this.detonate = detonate;
	}
}
