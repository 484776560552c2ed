using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the playable hexes and, inside them, the empty ones. EmptyHex only accepts playable hexes
/// and RemovePlayableHex also fills, so empty stays a subset of playable.
/// </summary>
[Serializable]
public class BoardBounds : MonoBehaviour
{
	private List<Hex>	_emptyHexes		= new List<Hex>();
	private List<Hex>	_playableHexes	= new List<Hex>();

	public Board		board;

	public virtual void Awake()
	{
		board = (Board)GetComponent(typeof(Board));		
	}
	
	// post - query the playable bounds
	public virtual bool CheckBounds(Hex hex)
	{
		return _playableHexes.Contains(hex);
	}
	
	// Empty a hex.
	public virtual void EmptyHex(Hex hex)
	{
		EmptyHex(hex, false);
	}
	
	// Empty a hex, but specify if this hex should also be removed if it contains a cell.
	public virtual void EmptyHex(Hex hex, bool removeCell)
	{
		if(CheckBounds(hex)) 
		{
			// A hex holding a cell counts as empty only when removeCell is set.
			if((!board.GetCell(hex) || removeCell) && !_emptyHexes.Contains(hex)) _emptyHexes.Add(hex);
		}
	}
	
	// Fill an empty hex.
	public virtual void FillHex(Hex hex)
	{
		if(_emptyHexes.Contains(hex)) _emptyHexes.Remove(hex);
	}
	
	// Mark a hex as a playable hex.
	public virtual bool AddPlayableHex(Hex hex)
	{		
		if(!_playableHexes.Contains(hex))
		{
			Cell c 	= board.GetCell(hex);
			
			// Hole cells can never be made playable.
			if(c && c.type == CellType.HOLE) return false;
						
			_playableHexes.Add(hex);
			
			Gem 	g = board.GetGem(hex);
					
			if(!g && !c) EmptyHex(hex);
			
			return true;			
		}
		
		return false;
	}
	
	// Remove a hex from  the playable hexes.
	public virtual bool RemovePlayableHex(Hex hex)
	{
		if(_playableHexes.Contains(hex))
		{
			_playableHexes.Remove(hex);
			FillHex(hex);
			
			return true; 
		}
		
		return false;
	}
	
	public virtual void ClearPlayableHexes()
	{
		int i = _playableHexes.Count;
		
		// Walks backwards because RemovePlayableHex shrinks the list being walked.
		while(--i >= 0)
		{
			RemovePlayableHex(_playableHexes[i]);
		}
	}
	
	public virtual bool hasEmptyHexes { get { return _emptyHexes.Count > 0; }}
	
	public virtual Hex randomEmptyHex
	{
		get
		{
			// Random.value can return 1, so n can equal Count. With 4 empty hexes, 0.6 gives 2 and
			// 1.0 gives 4, which returns Hex.Null; so does an empty list.
			int n = (int)Mathf.Floor(UnityEngine.Random.value * _emptyHexes.Count);
			
			return n >= _emptyHexes.Count ? Hex.Null : _emptyHexes[n];
		}
	}
}
