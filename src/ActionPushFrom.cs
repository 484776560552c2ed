/*
 * Carries a hex with a gem's colour and bonus flag, on the board channel.
 */
using UnityEngine;

[System.Serializable]
public class ActionPushFrom : GameAction
{
	public Hex		hex;
	public int		color_id;
	public bool		isBonus;
	
	public ActionPushFrom(Hex hex, int color_id, bool isBonus)
	{
		this.hex		= hex;
		this.color_id	= color_id;
		this.isBonus	= isBonus;
	}
}
