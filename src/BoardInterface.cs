/*
 * Applies board events to the Board on the same object. Start registers this component under
 * "board" with Managers.Actions, and OnDestroy unregisters it. Each Event method changes the board
 * through Board calls and starts the matching gem animation, while EventPushFrom only queues shove
 * and create actions.
 */
using UnityEngine;
using System.Collections;
using System;

using System.Collections.Generic;

[Serializable]
[RequireComponent(typeof(Board))]
public class BoardInterface : MonoBehaviour
{
	public Board 		board;
	public GameObject	emitter;

	public virtual void Start()
	{
		Managers.Actions.Listen("board", this);
		
		board = (Board)GetComponent(typeof(Board));

		emitter = (GameObject)Instantiate(board.NormalParticlePrefab);
		
		emitter.transform.parent = board.transform;
	}
	
	// Handle the creation of a gem.
	public virtual void EventCreateGem(ActionCreateGem action)
	{
		Gem gem = board.CreateGem(action.hex.u, action.hex.v, action.color_id, action.type, action.isBonus, action.isPushback);
		
		// Any animType other than DROP or SLIDE_IN leaves the new gem placed with no animation
		// call.
		switch(action.animType)
		{
			case GemAnimationType.DROP: 		gem.Drop(action);		break;
			case GemAnimationType.SLIDE_IN: 	gem.SlideIn(action);	break;
		}
	}
	
	// Handle the removal of a gem.
	public virtual void EventRemoveGem(ActionRemoveGem action)
	{
		Gem rem = board.RemoveGem(action.gem, action.clear);
		
		// RemoveGem can return nothing, and then no removal animation runs.
		if(rem) rem.Remove(action);
	}
	
	public virtual void ParticleBurst(GameObject go)
	{
		if(emitter) emitter.SendMessage("DoBurst", go.transform.position, SendMessageOptions.DontRequireReceiver);
	}
	
	// Drop in a new gem.
	public virtual void EventDropNewGem(ActionDropNewGem action)
	{
		Hex hex = board.randomEmptyHex;
		
		if(hex != Hex.Null)
		{
			Gem gem = board.CreateGem(hex.u, hex.v, action.color_id, action.type, action.isBonus, action.isPushback);
			
			gem.Drop(action);
		}
	}
	
	// Handle a push from the board.
	public virtual void EventPushFrom(ActionPushFrom action)
	{
		// Neighbors and their directions go on two stacks that are pushed and popped together, so
		// each popped hex stays paired with its own direction.
		Stack<Hex> 			gems = new Stack<Hex>();
		Stack<HexDirection>	dirs = new Stack<HexDirection>();
		
		foreach(HexDirection dir in HexMap.DIRECTIONS)
		{
			Hex h = HexMap.GetDirection(action.hex, dir);
			
			if(board.GetGem(h))
			{
				gems.Push(h);
				dirs.Push(dir);
			}
		}
		
		while(gems.Count != 0)
		{
			Hex h = gems.Pop();
			HexDirection dir = dirs.Pop();
			
			// Create a new gem somewhere.
			new ActionShoveGemAt(h, dir, false, false).Queue(action.waitFlags);
			// Each occupied neighbor is shoved one step outward, and a new normal gem slides in
			// from the pushed hex to fill the spot it left. Both actions share the push's wait
			// flags.
			new ActionCreateGem(h, GemType.NORMAL, action.color_id, action.isBonus, false).SetFromHex(action.hex).Animate(GemAnimationType.SLIDE_IN).Queue(action.waitFlags);
		}
		
		Managers.instance.SendMessage("AddMelody", 2);
	}
	
	// Handle a shove operation.
	public virtual void EventShoveGemAt(ActionShoveGemAt action)
	{
		Gem gem = board.GetGem(action.hex);
		
		if(!gem) return;
		
		Hex last = gem.hex;
		Gem next  = null;
		
		while(gem)
		{
			last 	= HexMap.GetDirection(gem.hex.u, gem.hex.v, action.direction);
			// The next gem is read before UpdateGem moves this one into last, so the loop follows
			// the chain. For gems at A, B and C in a row, A moves to B's hex, then B to C's, then
			// C to the empty hex beyond, where next is empty and the loop ends.
			next 	= board.GetGem(last);
			
			gem.isCascaded = action.cascade;
			gem.isTrickShot = action.trickShot;
			board.UpdateGem(gem, last);
			gem.UpdatePosition(action);
			
			gem = next;
		}
	}
	
	public virtual void EventScoreCallout(ActionScoreCallout action)
	{				
		Vector3 loc = HexMap.HexToPoint(action.gem.hex);
		
		GameObject go = ObjectPool.instance.GetObjectForType("ScoreCallout", false);
		go.transform.position	= loc;
		loc.y = go.transform.position.y + .2f;
		go.transform.position	= loc;
		
		go.SendMessage("Display", action.score);
	}
	
	// Start the game.
	public virtual IEnumerator EventStartLevel(ActionStartLevel action)
	{
		GAStartLevel startLevel = gameObject.AddComponent(typeof(GAStartLevel)) as GAStartLevel;
		
		startLevel.Initialize(action);
		
		// Returns an empty enumerator, so the coroutine ends at once and the level start runs in
		// the added GAStartLevel component.
		return UnityScript.Lang.UnityRuntimeServices.EmptyEnumerator;
	}
	
	// Start flashing the "Start" action on the board.
	public virtual void EventStartFlash(ActionStartFlash action)
	{
		GameObject flash = board.GetStartFlash();
		flash.SendMessage("Initialize", action);
		
		Managers.instance.SendMessage("AddMelody", 3);
	}
	
	// Handle a powerup activation.
	public virtual void EventActivatePowerup(ActionActivatePowerup action)
	{
		// Activate the gem.
		action.gem.isActivated = true;
		// The lone gem is wrapped in a SeedGroup and BLOOM is taken out of its powerups, so the
		// group given to ApplyBloom carries no BLOOM powerup.
		Gem[]		gems	= new Gem[1];
		gems[0] = action.gem;
			
		SeedGroup 	g		= new SeedGroup(gems);
		
		g.AddPowerup(action.gem.type);
		
		// Remove the bloom.
		g.powerups.Remove(GemType.BLOOM);
		
		// Apply the bloom.
		board.ApplyBloom(g);
	}
	
	public virtual void OnDestroy()
	{
		Managers.Actions.StopListen("board", this);
	}
	
	public virtual void Main()
	{}
}
