/*
 * Holds what one song needs: its chord progression and its performers' patterns.
 */
using System.Collections.Generic;

[System.Serializable]
public class Song
{
	public ChordProgression chordProgression;
	// performer name -> its pattern
	public Dictionary<string, Pattern> patterns = new Dictionary<string, Pattern>();
}
