/*
 * Holds a group of gems with its area, per-hex timing and powerup counts. The constructor takes
 * its colour from the first gem whose color_id is not -1, staying -1 if there is none, and counts
 * one BLOOM.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class SeedGroup
{
	public int color_id;
	public Gem[]				seeds;
	public Dictionary<GemType, int> powerups;
	public Hex[]				area;
	public Dictionary<Hex, int>	areaTiming;
	public int					areaTimingDelay;
	public Dictionary<Hex,PowerupInfo> powerupTiming;
	public Dictionary<Hex,int>	gemList;
	
	public SeedGroup( Gem[] seeds )
	{
		color_id = -1;
		powerups			= new Dictionary<GemType, int>();
		areaTiming 			= new Dictionary<Hex, int>();
		powerupTiming		= new Dictionary<Hex, PowerupInfo>();
		gemList				= new Dictionary<Hex, int>();
		
		this.seeds = seeds;
		foreach( Gem gem in seeds )
		{
			if ( gem.color_id != -1 ) 
			{
				color_id = gem.color_id;
				break;
			}
		}
		AddPowerup( GemType.BLOOM );
	}
	
	public virtual int AddPowerup( GemType type )
	{
		// A type seen for the first time starts at zero, so the returned count is 1 on its first
		// add.
		if ( !powerups.ContainsKey(type) ) powerups[type] = 0;
		powerups[type]++;
		
		return powerups[type];
	}
}
