using UnityEngine;

/// <summary>
/// A touchable button; the host sends "OnTouch" to its object when it is touched.
/// </summary>
[System.Serializable]
public partial class ScrollerButton : MonoBehaviour
{
	public virtual void OnTouch()
	{
	}
}
