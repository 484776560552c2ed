using UnityEngine;
using System.Collections;
using System;

using System.Collections.Generic;

[Serializable]
[RequireComponent(typeof(Board))]
public class BoardLogic : MonoBehaviour
{
	public Board board;
	
	public virtual void Awake()
	{
		board = (Board)GetComponent(typeof(Board));
	}
	
	// Given a set of seed gems, segment the array into arrays of seeds grouped in clusters of the same color
	// with adjacency set ( {C_1, ..., C_n} where C_i is an Array representing a cluster )
	public virtual UnityScript.Lang.Array GetSeedIslands(Gem[] seeds)
	{
		// RegionEquivalence is shared static state. It is cleared before and after, so ids from
		// another call never merge into this one.
		RegionEquivalence.ClearRegions();
		
		// Establish region equivalences between adjacent seeds of the same color
		Dictionary<Hex, int>					seedRegionMap	= new Dictionary<Hex, int>();
		
		Hex[]				adjHexes;
		Gem					cgem			= null;
		
		foreach(Gem seed in seeds)
		{
			adjHexes = HexMap.GetNeighbors(seed.hex);
			
			// A seed already reached as a neighbour keeps that region instead of getting a new
			// one.
			if(!seedRegionMap.ContainsKey(seed.hex)) 	seedRegionMap[seed.hex] = RegionEquivalence.NewRegion();
			
			foreach(Hex hex in adjHexes)
			{
				cgem = board.GetGem(hex);
				
				// Same-coloured seed neighbours that are not in seeds still get a region and can
				// link two seeds, yet they are never returned.
				if(cgem == null || !cgem.isSeed || cgem.color_id != seed.color_id) 	continue;
				
				// A neighbour that is already mapped joins the two regions rather than being
				// reassigned.
				if(!seedRegionMap.ContainsKey(hex)) 	seedRegionMap[hex] 					= seedRegionMap[seed.hex];
				else									RegionEquivalence.SetEquivalent(seedRegionMap[seed.hex], seedRegionMap[hex]);
			}
		}
		
		// Grab the least equivalent region for each seed
		Dictionary<int, UnityScript.Lang.Array> 	compactedRegions	= new Dictionary<int, UnityScript.Lang.Array>();
		int 								lowestRegion;
		
		foreach(Gem seed in seeds)
		{
			// The lowest id in an equivalence set is its key, so every seed of one cluster lands
			// in the same list.
			lowestRegion = RegionEquivalence.GetLowestEquivalentRegion(seedRegionMap[seed.hex]);
			
			if(!compactedRegions.ContainsKey(lowestRegion))	compactedRegions[lowestRegion] = new UnityScript.Lang.Array();
			
			compactedRegions[lowestRegion].Push(seed);
		}
		
		// Return an array of arrays
		UnityScript.Lang.Array 					regions			= new UnityScript.Lang.Array();
		
		foreach(KeyValuePair<int, UnityScript.Lang.Array> pair in compactedRegions)
		{
			// Each cluster is returned as a Gem[]. Empty seeds gives an empty Array.
			regions.Push(pair.Value.ToBuiltin(typeof(Gem)));
		}
		
		RegionEquivalence.ClearRegions();
		
		return regions;
	}
	
	// Given a piece of gem return all other gems that are part of the island via breadth first search with equivalence
	// by color (promiscuous with anything that's not color = -1)
	public virtual Gem[] GetIsland(Gem gem)
	{
		// The queue is both the BFS frontier and the result, read by index, so the start gem is
		// always first.
		Hex[] 					adjHexes;
		Gem						cgem			= null;
		
		List<Gem>				queue			= new List<Gem>();
					queue.Add(gem);
		
		Dictionary<Hex, bool>	checkedHexes	= new Dictionary<Hex, bool>();
					checkedHexes[gem.hex]			= true;
		int 					targetColor		= -1;
		
		for(int index = 0; index < queue.Count; index++)
		{
			gem	= queue[index];
			
			// While targetColor is -1, every neighbouring gem is accepted. A promiscuous start gem
			// can therefore take in neighbours of several colours before the first non-promiscuous
			// gem fixes the colour.
			if(targetColor == -1 && !gem.isPromiscuous) 	targetColor = gem.color_id;
			
			foreach(HexDirection dir in HexMap.DIRECTIONS)
			{
				Hex adjHex	= HexMap.GetDirection(gem.hex.u, gem.hex.v, dir);
				
				cgem		= board.GetGem(adjHex);
				
				// Check to see if the hex contains a gem
				if(!cgem || checkedHexes.ContainsKey(adjHex)) continue;
				
				// Check to see if the color is correct
				if(cgem.color_id != targetColor && !cgem.isPromiscuous && targetColor != -1) continue;
				
				queue.Add(cgem);
				
				checkedHexes[adjHex] = true;					
			}
		}
				
		return queue.ToArray();
	}
	
	
	// Overload for array or hexes
	public virtual Hex[] 	GetPerimeterHexes(Gem[] island, int thickness)
	{		
		return GetPerimeterHexes(board.GetHexes(island), thickness);
	}
	
	
	public virtual Hex[] 	GetPerimeterHexes(Hex[] startArea, int thickness)
	{	
		Hex[] 		perimeter;
		
		// For one hex this gives the same result as the general path, without building the tables.
		if(startArea.Length == 1 && thickness == 1)
		{
			return HexMap.GetNeighbors(startArea[0]);
		}
		
		Hashtable	encountered	= new Hashtable();
		
		UnityScript.Lang.Array 		currdepth	= new UnityScript.Lang.Array();
		UnityScript.Lang.Array 		nextdepth	= new UnityScript.Lang.Array();
		UnityScript.Lang.Array		collect		= new UnityScript.Lang.Array();
		
		foreach(Hex hex in startArea)
		{
			// Marking the start area first keeps it out of the result.
			encountered[hex] = hex;
		}
		
		foreach(Hex hex in startArea)
		{
			perimeter = HexMap.GetNeighbors(hex);
			
			foreach(Hex adj in perimeter)
			{
				if(encountered[adj] == null)
				{
					currdepth.push(adj);
					encountered[adj] = adj;
				}
			}
		}
		
		// BFS a limited range
		for(int depth = thickness; depth > 0; --depth)
		{
			// Each pass collects the current ring and gathers the next. Thickness 1 returns ring
			// 1, thickness 2 returns rings 1 and 2, and thickness 0 returns nothing.
			foreach(Hex hex in currdepth)
			{
				collect.push(hex);
				
				if(depth == 0) continue;
				
				perimeter = HexMap.GetNeighbors(hex);

				foreach(Hex adj in perimeter)
				{
					if(encountered[adj] == null)
					{
						encountered[adj] = adj;
						nextdepth.push(adj);
					}
				}
			}
			
			currdepth	= nextdepth;
			nextdepth	= new UnityScript.Lang.Array();
		}
		
		return (Hex[])collect.ToBuiltin(typeof(Hex));
	}	
	
	public virtual void Main()
	{}
}
