/*
 * Asks for a new gem of a colour and type; GAStartLevel queues one per level gem, with a random
 * colour.
 */
using UnityEngine;

[System.Serializable]
public class ActionDropNewGem : GameAction
{
	public int			color_id;
	public GemType		type;
	public bool			isBonus;
	public bool			isPushback;
	
	public ActionDropNewGem(int color_id, GemType type, bool isBonus, bool isPushback)
	{
		this.color_id	= color_id;
		this.type		= type;
		this.isBonus	= isBonus;
		this.isPushback	= isPushback;
	}
}
