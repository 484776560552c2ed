using UnityEngine;

/// <summary>
/// Runs on the "game" channel, where Game shows the callout's text.
/// </summary>
[System.Serializable]
public class ActionPlayCallout : GameAction
{
	public PlayCallout	callout;
	public int			n;
	
	public ActionPlayCallout(PlayCallout callout, int n)
	{
		channel			= "game";
		this.callout	= callout;
		this.n			= n;
	}
}
