/*
 * Asks for a powerup gem to go off; ExplodeEffect queues these next beat.
 */
using UnityEngine;

[System.Serializable]
public class ActionActivatePowerup : GameAction
{
	public Gem		gem;
	
	public ActionActivatePowerup(Gem gem)
	{
		this.gem = gem;
	}
}
