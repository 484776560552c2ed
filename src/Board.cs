/*
 * Keeps the board's gems and cells in two dictionaries keyed by hex, each one a new child object
 * that holds a Gem or Cell component. Gem placement is mirrored into BoardBounds: CreateGem fills
 * a hex, RemoveGem empties it, and UpdateGem does both. Cells are not recorded there. Perimeter
 * queries are handed to BoardLogic, and blooms run the Effect components on this object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The board model: its gems and cells by hex. BoardBounds keeps which hexes are empty.
/// </summary>
[Serializable]
public class Board : MonoBehaviour
{
	public GameObject	NormalParticlePrefab;
	public GameObject	startFlash;
	public BoardState	state	= new BoardState();
	public BoardBounds	bounds;
	
	private BoardLogic				_logic;
	private Dictionary<Hex, Gem>	_gems	= new Dictionary<Hex, Gem>();
	private Dictionary<Hex, Cell>	_cells	= new Dictionary<Hex, Cell>();
	
	public virtual void Awake()
	{
		// Both are found only here, so gems can be created, moved or removed only after Awake has
		// run.
		bounds	= (BoardBounds)GetComponent(typeof(BoardBounds));
		_logic	= (BoardLogic)GetComponent(typeof(BoardLogic));
	}
	
	public virtual Gem GetGem(Hex hex)
	{
		Gem gem;
		_gems.TryGetValue(hex, out gem);
		return gem;
	}
	
	public virtual Cell GetCell(Hex hex)
	{
		Cell cell;
		_cells.TryGetValue(hex, out cell);
		return cell;
	}
	
	public virtual Gem CreateGem(int u, int v, int color_id, GemType type, bool isBonus, bool isPushback)
	{
		Gem gem			= (Gem)Place("Gem", typeof(Gem), u, v);
		gem.color_id	= color_id;
		gem.type		= type;
		gem.isBonus		= isBonus;
		gem.isPushback	= isPushback;
		
		_gems[gem.hex] = gem;
		bounds.FillHex(gem.hex);
		
		return gem;
	}
	
	public virtual Cell CreateCell(int u, int v, CellType type)
	{
		Cell cell	= (Cell)Place("Cell", typeof(Cell), u, v);
		cell.type	= type;
		
		_cells[cell.hex] = cell;
		
		return cell;
	}
	
	protected virtual HexPosition Place(string name, Type type, int u, int v)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = transform;
		
		HexPosition p = (HexPosition)go.AddComponent(type);
		p.hex = new Hex(u, v);
		
		return p;
	}
	
	// Returns null for a gem that is not on the board (e.g. removed twice in one beat).
	public virtual Gem RemoveGem(Gem gem, bool clear)
	{
		if(gem == null || GetGem(gem.hex) != gem) return null;
		
		_gems.Remove(gem.hex);
		bounds.EmptyHex(gem.hex, clear);
		
		return gem;
	}
	
	public virtual void UpdateGem(Gem gem, Hex hex)
	{
		// A gem moved into this hex earlier in a shove keeps it.
		if(GetGem(gem.hex) == gem)
		{
			_gems.Remove(gem.hex);
			bounds.EmptyHex(gem.hex);
		}
		
		// The Gem setter keeps the gem's current transform position, which UpdatePosition later
		// animates from.
		gem.hex		= hex;
		_gems[hex]	= gem;
		bounds.FillHex(hex);
	}
	
	public virtual Hex randomEmptyHex { get { return bounds.randomEmptyHex; } }
	
	public virtual Hex[] GetPerimeterHexes(Gem[] island, int thickness)
	{
		return _logic.GetPerimeterHexes(island, thickness);
	}
	
	public virtual Hex[] GetPerimeterHexes(Hex[] area, int thickness)
	{
		return _logic.GetPerimeterHexes(area, thickness);
	}
	
	public virtual Gem[] GetGems(Hex[] hexes)
	{
		// Hexes without a gem are skipped, so the result can be shorter than the input.
		return hexes.Select(h => GetGem(h)).Where(g => g != null).ToArray();
	}
	
	public virtual Hex[] GetHexes(Gem[] gems)
	{
		return gems.Select(g => g.hex).ToArray();
	}
	
	public virtual GameObject GetStartFlash()
	{
		return startFlash;
	}
	
	// Each gem next to a seed, and not a seed itself, is pushed away from that seed.
	public virtual void SetBloomDirections(Gem[] seeds)
	{
		foreach(Gem seed in seeds)
		{
			foreach(HexDirection dir in HexMap.DIRECTIONS)
			{
				Gem gem = GetGem(HexMap.GetDirection(seed.hex, dir));
				
				// A gem next to two seeds keeps the direction set last; the pushDirection setter
				// counts each distinct direction once in pushDirectionCount.
				if(gem && !gem.isSeed) gem.pushDirection = dir;
			}
		}
	}
	
	public virtual void ApplyBloom(SeedGroup group)
	{
		foreach(GemType type in group.powerups.Keys)
		{
			foreach(Effect effect in GetComponents(typeof(Effect)))
			{
				if(effect.type != type) continue;
				
				// GetArea must come first: DoAction works on seedGroup.area, which GetArea sets,
				// as ExplodeEffect shows. An effect whose type appears among the powerup keys runs
				// once for that key.
				effect.GetArea(group);
				effect.DoAction(group);
			}
		}
	}
}
