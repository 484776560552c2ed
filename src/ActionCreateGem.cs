/*
 * Describes a gem to place at a hex, on the default board channel. SetFromHex and Animate return
 * the action itself, so they can be chained before Queue. fromHex is the point where Gem.SlideIn
 * starts its slide.
 */
using UnityEngine;

[System.Serializable]
public class ActionCreateGem : GameAction
{
	public Hex					hex;
	public GemType				type;
	public int					color_id;
	public bool					isBonus;
	public bool					isPushback;
	public GemAnimationType		animType;
	public Hex					fromHex;
	
	public ActionCreateGem(Hex hex, GemType type, int color_id, bool isBonus, bool isPushback)
	{
		this.hex		= hex;
		this.type		= type;
		this.color_id	= color_id;
		this.isBonus	= isBonus;
		this.isPushback	= isPushback;
	}
	
	public virtual ActionCreateGem SetFromHex(Hex hex)
	{
		fromHex = hex;
		return this;
	}
	
	public virtual ActionCreateGem Animate(GemAnimationType animType)
	{
		this.animType = animType;
		return this;
	}
}
