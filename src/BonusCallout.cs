/*
 * A play callout built from BoardAction.BONUS_CLEAR, taking no arguments.
 */
using UnityEngine;

[System.Serializable]
public class BonusCallout : PlayCallout
{
	public BonusCallout() : base(BoardAction.BONUS_CLEAR)
	{}
}
