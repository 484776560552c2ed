/*
 * Picks one of the songs at random, each equally likely.
 */
using UnityEngine;

[System.Serializable]
public class Songs : MonoBehaviour
{
	public Song[] songs;

	public virtual Song GetNewSong()
	{
		return songs[Random.Range(0, songs.Length)];
	}
}
