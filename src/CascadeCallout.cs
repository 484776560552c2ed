using UnityEngine;

[System.Serializable]
public class CascadeCallout : PlayCallout
{
	// One cascade shows "Cascade", three show "Cascade x3".
	public CascadeCallout(int count) : base(count > 1 ? BoardAction.CASCADE + " x" + count : BoardAction.CASCADE)
	{}
}
