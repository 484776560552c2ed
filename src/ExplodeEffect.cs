using System;
using System.Linq;
using UnityEngine;

[Serializable]
public class ExplodeEffect : Effect
{
	public override void Awake()
	{
		type = GemType.EXPLODE;
		base.Awake();
	}
	
	// The exploding gems and the ring around them.
	public override Hex[] GetArea(SeedGroup seedGroup)
	{
		seedGroup.area = board.GetHexes(seedGroup.seeds).Concat(board.GetPerimeterHexes(seedGroup.seeds, 1)).ToArray();
		
		return seedGroup.area;
	}
	
	public override void DoAction(SeedGroup seedGroup)
	{
		foreach(Gem gem in board.GetGems(seedGroup.area))
		{
			// Another unspent explosive goes off next beat and clears its own hex then. Marking it
			// now keeps a second explosion from setting it off again.
			if(gem.type == GemType.EXPLODE && !gem.isActivated)
			{
				gem.isActivated = true;
				new ActionActivatePowerup(gem).Beat(BeatPosition.NEXT).Queue();
			}
			else
			{
				new ActionRemoveGem(gem, true).Queue();
				_scores.AddScore("ExplodedGem", gem, 1);
			}
		}
		
		new ActionPlayCallout(new PlayCallout(BoardAction.CHAIN_EXPLOSION), 1).Queue();
	}
}
