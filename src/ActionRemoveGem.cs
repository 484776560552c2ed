/*
 * Removes a gem; the one-argument form leaves clear false, while ExplodeEffect passes true.
 */
using UnityEngine;

[System.Serializable]
public class ActionRemoveGem : GameAction
{
	public Gem		gem;
	public bool		clear;
	
	public ActionRemoveGem(Gem gem) : this(gem, false)
	{}
	
	public ActionRemoveGem(Gem gem, bool clear)
	{
		this.gem	= gem;
		this.clear	= clear;
	}
}
