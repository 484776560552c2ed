/*
 * Holds the text of one play callout, set when it is made.
 */
using UnityEngine;

[System.Serializable]
public class PlayCallout
{
	public string text;
	
	public PlayCallout(string text)
	{
		this.text = text;
	}
}
