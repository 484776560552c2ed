/*
 * Counters and flags for a board's play; BloomCluster keeps only the largest cluster size seen.
 */
using System;
using UnityEngine;

[Serializable]
public class BoardState
{
	public int	bloomCount;
	public int	cascadeCount;
	public bool	perfectBloom;
	public bool	hyperBloom;
	public bool	finalBloom;
	public int	largestCluster;
	
	public virtual void BloomCluster(int size)
	{
		if(size > largestCluster) largestCluster = size;
	}
}
