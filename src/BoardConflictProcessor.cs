using UnityEngine;
using System.Collections;

using System;
using System.Collections.Generic;

/// <summary>
/// Runs for each ActionShoveGemAt added to a beat; it is registered for that type in Start.
/// </summary>
[Serializable]
[RequireComponent(typeof(Board))]
public class BoardConflictProcessor : ActionProcessor
{
	private Board _board;

	public override void Start()
	{
		_board 		= (Board)GetComponent(typeof(Board));
		
		Managers.Actions.RegisterProcessor("ActionShoveGemAt", this);
	}
	
	/*
	 *	1. Check for actions of type ActionShoveGemAt and ActionRemoveGem created on the same
	 *	beat at the same index. This is a conflict, because we want to shove a gem to a hex 
	 *	that is currently empty.
	 *
	 *	Note: the most expensive part about this operation is grabbing the ActionShoveGemAt that is
	 *	currently being processed/queued
	 */
	
	public override void processAction(int index, int position)
	{
		print("RUNNING");
		Beat 				beat	= Managers.Actions.GetBeat(position);
		
		/*
		 *	Get the ActionShoveGemAt action we want to check conflicts for.
		 */
		ActionShoveGemAt 	action			= (ActionShoveGemAt)beat.GetAction(index);
		Hex					hex				= action.hex;
		HexDirection		direction		= action.direction;

		GameAction[]			shoveActions	= beat.GetTypeActions("ActionShoveGemAt");
		GameAction[]			removeActions	= beat.GetTypeActions("ActionRemoveGem");
						
		// Every remove in the beat that shares an index with any shove in it is affected, not just
		// one matching the action passed in. Each is delayed by the floor of this shove's animTime
		// and moved to the next beat.
		for(int i = 0; i < removeActions.Length; i++)
		{
			for(int j = 0; j < shoveActions.Length; j++)
			{
				if(shoveActions[j].index == removeActions[i].index) // Conflict detected.
				{
					print("PUSSSSSH");
					//Push the remove action to the NEXT BEAT and apply a wait time until it is executed
					
					removeActions[i].QueueDelay(Mathf.Floor(action.animTime()));
					Managers.Actions.PushActionToNextBeat(removeActions[i].index);
				}
			}
		}
		
		
		
		
		
		/*
		 *	2. Shove Gem logic: A NEW ShoveGem action will be added to a beat and added to the queue
		 *	for processing IF AND ONLY IF:
		 *	- Another gem is already being shoved to the SAME direction as the hex being passed in
		 *	- The hex of this other gem is 2 cells away in the direction of the one queuing a shove action.
		 *
		 *	E.G., if gem A is at (0, 0) and gem B is already being shoved towards A from a direction of
		 *	"right" (1, 0), then our hex parameter for THIS shove action must be (2, 0)
		 */
		foreach(GameAction sa in shoveActions)
		{
			
			Hex otherHex = ((ActionShoveGemAt)sa).hex;
			HexDirection otherDirection = ((ActionShoveGemAt)sa).direction;
			// Only a shove arriving from the opposite direction can meet this one, and only if its
			// hex lies along direction from hex.
			if(direction != HexMap.Opposite(otherDirection)) continue;
			if(direction != HexMap.TestAlignment(hex, otherHex)) continue;
			int cascadeAhead = 0;
			Hex testingHex = hex;
			Gem frontGemPotential = _board.GetGem(hex);
			Gem backGemPotential = _board.GetGem(otherHex);
			
			// Walks from hex toward otherHex, counting empty hexes. The first gap sets the pair to
			// the gems on either side of it; with no gap, the pair stays the gems at hex and otherHex.
			while(testingHex != otherHex && cascadeAhead < 2) // eeeeek expensive!!!
			{
				testingHex = HexMap.GetDirection(testingHex, direction);
				if(!_board.GetGem(testingHex))
				{
					if(cascadeAhead == 0) 
					{
						frontGemPotential = _board.GetGem(HexMap.GetDirection(testingHex, direction));
						backGemPotential = _board.GetGem(HexMap.GetDirection(testingHex, otherDirection));
					}
					cascadeAhead++;
				}
			}
			// Two or more empty hexes between them means the gems don't meet this beat.
			if(cascadeAhead > 1) continue; // wrong hex
			/*
			 *	The gems in conflict are frontGemPotential and backGemPotential
			 *	put in frontGem and backGem, in the right order (i.e. backGem is FURTHEST back)
			 */

			
			print("CRUSHING SHIT");
				// Both colliding gems are removed in the same beat, and break resolves only the
				// first opposing shove found.
				new ActionRemoveGem(frontGemPotential).Beat(position).Queue();
				new ActionRemoveGem(backGemPotential).Beat(position).Queue();
			break;
		}
	}
	
	public override void Main()
	{
	}
}
