using System;
using UnityEngine;

public enum HexDirection { NONE, R, L, UR, UL, DR, DL }

/// <summary>
/// Axial coordinates: R is (u+1, v) and UR is (u, v+1); each direction's opposite negates its
/// offset. Hexes lie in the x-z plane, 2 x UnitLength apart, with up as +z.
/// </summary>
[Serializable]
public static class HexMap
{
	public static float				UnitLength	= 0.5f;
	public static HexDirection[]	DIRECTIONS	= { HexDirection.R, HexDirection.L, HexDirection.UR, HexDirection.UL, HexDirection.DR, HexDirection.DL };
	
	// Indexed by HexDirection, NONE first.
	private static int[]			_du			= { 0, 1, -1, 0, -1, 1, 0 };
	private static int[]			_dv			= { 0, 0, 0, 1, 1, -1, -1 };
	private static HexDirection[]	_opposite	= { HexDirection.NONE, HexDirection.L, HexDirection.R, HexDirection.DL, HexDirection.DR, HexDirection.UL, HexDirection.UR };
	
	public static Hex GetDirection(Hex hex, HexDirection dir)
	{
		return GetDirection(hex.u, hex.v, dir);
	}
	
	public static Hex GetDirection(int u, int v, HexDirection dir)
	{
		return new Hex(u + _du[(int)dir], v + _dv[(int)dir]);
	}
	
	public static Hex[] GetNeighbors(Hex hex)
	{
		return GetNeighbors(hex.u, hex.v);
	}
	
	public static Hex[] GetNeighbors(int u, int v)
	{
		Hex[] neighbors = new Hex[DIRECTIONS.Length];
		
		for(int i = 0; i < DIRECTIONS.Length; i++) neighbors[i] = GetDirection(u, v, DIRECTIONS[i]);
		
		return neighbors;
	}
	
	public static HexDirection Opposite(HexDirection dir)
	{
		return _opposite[(int)dir];
	}
	
	// The direction in which to lies on a straight line from from, else NONE.
	public static HexDirection TestAlignment(Hex from, Hex to)
	{
		int du	= to.u - from.u;
		int dv	= to.v - from.v;
		int n	= Math.Max(Math.Abs(du), Math.Abs(dv));
		
		foreach(HexDirection dir in DIRECTIONS)
		{
			if(n > 0 && du == _du[(int)dir] * n && dv == _dv[(int)dir] * n) return dir;
		}
		
		return HexDirection.NONE;
	}
	
	public static Vector3 HexToPoint(Hex hex)
	{
		return new Vector3(UnitLength * (2 * hex.u + hex.v), 0, UnitLength * 1.7320508f * hex.v);
	}
}
