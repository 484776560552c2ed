/*
 * Level layout values that Game.Start copies from its inspector fields.
 */
using UnityEngine;

[System.Serializable]
public class ActionStartLevel : GameAction
{
	public int		radius;
	public Hex[]	holes;
	public int		gemCount;
	public int		colorCount;
}
