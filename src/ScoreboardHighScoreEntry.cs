/*
 * Holds the four text fields that show one high-score row.
 */
using UnityEngine;

[System.Serializable]
public partial class ScoreboardHighScoreEntry : MonoBehaviour
{
	public TextMesh placement;
	public TextMesh level;
	public TextMesh score;
	public TextMesh time;
}
