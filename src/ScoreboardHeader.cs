/*
 * Points at the TextMesh that shows a scoreboard header's title.
 */
using UnityEngine;

[System.Serializable]
public partial class ScoreboardHeader : MonoBehaviour
{
	public TextMesh title;
}
