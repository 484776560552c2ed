using UnityEngine;

/// <summary>
/// On the board's start-flash object: shows "Start" on its TextMesh.
/// </summary>
[System.Serializable]
public class StartFlash : MonoBehaviour
{
	public virtual void Initialize(ActionStartFlash action)
	{
		((TextMesh)GetComponent(typeof(TextMesh))).text = "Start";
	}
}
