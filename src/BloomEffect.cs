/*
 * Resolves a bloom by splitting a group into seed gems and the blooming gems around them. The
 * seeds are removed and scored, and a final, hyper or perfect bloom is awarded from the seed count
 * and shape. Each blooming gem is then pushed or crushed. GetArea widens the group with the gems
 * in the ring around it, and DoAction queues the board actions, with _sortSeeds filling the seeds
 * and bloomingGems fields that the later steps read.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class BloomEffect : Effect
{
	protected UnityScript.Lang.Array seeds;
	protected UnityScript.Lang.Array bloomingGems;
	
	/// <summary>
	/// Beat for removing a shoved gem; DoAction switches it to LATER for one puzzle level and
	/// nothing here switches it back.
	/// </summary>
	private BeatPosition removeBeatPosition = BeatPosition.NEXT;
	
	public override void Awake()
	{
		type = GemType.BLOOM;
		base.Awake();
	}
	
	public override void DoAction( SeedGroup seedGroup )
	{
		if ( Game.instance.mode == GameMode.PUZZLE && Game.instance.currentLevelId == 52 ) removeBeatPosition = BeatPosition.LATER;
		_sortSeeds( seedGroup );
		_clearSeeds();
		_detectSpecialForms();

		// _sortSeeds must run first because it fills the lists the other steps use;
		// SetBloomDirections gets only the seeds, and the loop reads each blooming gem's
		// pushDirection and pushDirectionCount afterwards.
		board.SetBloomDirections( (Gem[])seeds.ToBuiltin( typeof(Gem) ) );
		
		foreach ( Gem gem in bloomingGems )
		{
			// With exactly one push direction the gem is shoved, removed on a later beat and
			// scored as cleared; with any other count it is removed in place and scored as
			// crushed, passing the count, e.g. 3.
			if ( gem.pushDirectionCount == 1 ) 
			{
				new ActionShoveGemAt( gem.hex, gem.pushDirection, true, false ).Queue();
				if ( gem.type == GemType.EXPLODE )
				{
					new ActionActivatePowerup( gem ).Beat( BeatPosition.NEXT ).Queue();
				}
				else 
				{
					new ActionRemoveGem( gem, true ).Beat( removeBeatPosition ).Queue();
					_scores.AddScore( (gem.isBonus ? "ClearedBonusGem" : "ClearedGem"), gem, 1 );
				}
			}
			else 
			{
				if ( gem.type == GemType.EXPLODE )
				{
					new ActionActivatePowerup( gem ).Queue();
				}
				else 
				{
					new ActionRemoveGem( gem, true ).Queue();
					_scores.AddScore( "CrushedGem", gem, gem.pushDirectionCount );
				}
			}
			// Cleared so a later bloom does not read this gem's old direction.
			gem.pushDirection = HexDirection.NONE;
		}
		
	}
	
	public override Hex[] GetArea( SeedGroup seedGroup )
	{
		// Adds every gem on the perimeter hexes at distance 1 and writes the result back to
		// seedGroup.seeds, which DoAction later sorts.
		UnityScript.Lang.Array seeds = new UnityScript.Lang.Array( (IEnumerable)seedGroup.seeds );
		Hex[] edge = board.GetPerimeterHexes( seedGroup.seeds, 1 );
		seeds = seeds.concat( board.GetGems(edge) );
		seedGroup.seeds = (Gem[])seeds.ToBuiltin( typeof(Gem) );
		seedGroup.area = board.GetHexes(seedGroup.seeds);
		foreach ( Gem gem in seedGroup.seeds )
		{
			seedGroup.areaTiming[gem.hex] = seedGroup.areaTimingDelay;
		}
		// Only isSeed gems count toward the shake, while cleared counts every gem; e.g. 3 seeds
		// plus 5 neighbours give shakeAmount 0 and cleared 8, while 6 seeds give shakeAmount 6.
		float originalSeedCount = 0;
		cleared = 0;
		foreach ( Gem seed in seedGroup.seeds )
		{
			if ( seed.isSeed ) originalSeedCount++;
			cleared++;
		}
		if ( originalSeedCount < 4 ) shakeAmount = 0;
		else shakeAmount = originalSeedCount;
		
		return seedGroup.area;
	}
	
	protected virtual void _sortSeeds( SeedGroup seedGroup )
	{
		seeds = new UnityScript.Lang.Array();
		bloomingGems = new UnityScript.Lang.Array();
		foreach ( Gem gem in seedGroup.seeds )
		{
			TestGemSpecialProperties( gem );
			if ( gem.isSeed ) seeds.push( gem );
			else bloomingGems.push( gem );
		}
		ScoreSpecialProperties();
	}
	
	protected virtual void _clearSeeds()
	{
		board.state.bloomCount += seeds.length;
		board.state.BloomCluster( seeds.length );
		foreach ( Gem gem in seeds )
		{
			if ( gem.type == GemType.EXPLODE )
			{
				new ActionActivatePowerup( gem ).Beat( BeatPosition.NEXT ).Queue();
			}
			else 
			{
				new ActionRemoveGem( gem, true ).Queue();
				_scores.AddScore( (gem.isBonus ? ScoreType.CREATED_BONUS_SEED : ScoreType.CREATED_SEED), gem, seeds.length );
			}
		}
	}
	
	protected virtual void _detectSpecialForms()
	{
		Gem[] seedGems = (Gem[])seeds.ToBuiltin( typeof(Gem) );
		// Only the tier matching the seed count is tested: 30 or more is a final bloom outright,
		// 12 to 29 must show the hyper shape, and 7 to 11 the perfect shape.
		if ( seedGems.Length >= 30 )
		{
			_scores.AddScore( ScoreType.FINAL_BLOOM, null, 1 );
			board.state.finalBloom = true;
		}
		else if ( seedGems.Length >= 12 )
		{
			// Hyper bloom
			HexDirection[] directions = new HexDirection[] { HexDirection.DR, HexDirection.DR,
			                                  HexDirection.DL, HexDirection.DL,
			                                  HexDirection.L, HexDirection.L,
			                                  HexDirection.UL, HexDirection.UL,
			                                  HexDirection.UR, HexDirection.UR,
			                                  HexDirection.R, HexDirection.R };
			foreach ( Gem gem in seedGems )
			{
				Hex hx = gem.hex;
				bool found = true;
				// Walks two steps in each of six directions in turn from the gem; every hex
				// visited must hold a seed gem, and the first gem that passes is enough.
				foreach ( HexDirection dir in directions )
				{
					hx = HexMap.GetDirection( hx.u, hx.v, dir );
					if ( System.Array.IndexOf( seedGems, board.GetGem(hx) ) < 0 )
					{
						found = false;
						break;
					}
				}
				if ( !found ) continue;
				_scores.AddScore( ScoreType.HYPER_BLOOM, null, 1 );
				board.state.hyperBloom = true;
				break;
			}
			
		}
		else if ( seedGems.Length >= 7 )
		{
			foreach ( Gem gem in seedGems )
			{
				bool found = true;
				// A perfect bloom needs one seed whose every neighbouring hex holds a seed gem.
				Hex[] neighbors = HexMap.GetNeighbors( gem.hex.u, gem.hex.v );
				foreach ( Hex hx in neighbors )
				{
					if ( System.Array.IndexOf( seedGems, board.GetGem(hx) ) < 0 )
					{
						found = false;
						break;
					}
				}
				if ( found == true )
				{
					_scores.AddScore( ScoreType.PERFECT_BLOOM, null, 1 );
					board.state.perfectBloom = true;
					break;
				}
			}			
		}
	}
}
