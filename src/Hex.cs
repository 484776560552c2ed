using System;
using UnityEngine;

/// <summary>
/// An axial hex coordinate; a value, so it can key a Dictionary or Hashtable.
/// </summary>
[Serializable]
public struct Hex
{
	public int u;
	public int v;
	
	// Lies far outside any board.
	public static readonly Hex Null = new Hex(int.MinValue, int.MinValue);
	
	public Hex(int u, int v)
	{
		this.u = u;
		this.v = v;
	}
	
	public static bool operator ==(Hex a, Hex b)
	{
		return a.u == b.u && a.v == b.v;
	}
	
	public static bool operator !=(Hex a, Hex b)
	{
		return !(a == b);
	}
	
	public override bool Equals(object o)
	{
		return o is Hex && (Hex)o == this;
	}
	
	public override int GetHashCode()
	{
		return u * 7919 + v;
	}
}
