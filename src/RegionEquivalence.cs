using System;
using System.Collections.Generic;

/// <summary>
/// Union-find over region ids. Each set's root is its lowest id, since a union always hangs the
/// higher root under the lower.
/// </summary>
[Serializable]
public static class RegionEquivalence
{
	private static List<int> _parent = new List<int>();
	
	public static void ClearRegions()
	{
		_parent.Clear();
	}
	
	public static int NewRegion()
	{
		_parent.Add(_parent.Count);
		
		return _parent.Count - 1;
	}
	
	public static void SetEquivalent(int a, int b)
	{
		a = GetLowestEquivalentRegion(a);
		b = GetLowestEquivalentRegion(b);
		
		if(a < b)	_parent[b] = a;
		else		_parent[a] = b;
	}
	
	public static int GetLowestEquivalentRegion(int region)
	{
		while(_parent[region] != region) region = _parent[region];
		
		return region;
	}
}
