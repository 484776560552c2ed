using UnityEngine;

[System.Serializable]
public partial class Scroller : MonoBehaviour
{
	// The height of the content to scroll, a positive number.
	public float height;
}
