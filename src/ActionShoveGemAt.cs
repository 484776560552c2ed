using UnityEngine;

[System.Serializable]
public class ActionShoveGemAt : GameAction
{
	public Hex				hex;
	public HexDirection		direction;
	public bool				cascade;
	public bool				trickShot;
	
	public ActionShoveGemAt(Hex hex, HexDirection direction, bool cascade, bool trickShot)
	{
		this.hex		= hex;
		this.direction	= direction;
		this.cascade	= cascade;
		this.trickShot	= trickShot;
	}
	
	// A shove moves its gems one hex in one beat.
	public override float animTime()
	{
		return 1;
	}
}
