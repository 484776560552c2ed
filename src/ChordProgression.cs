/// <summary>
/// A song's verse and chorus chords, each an array of Chord.
/// </summary>
[System.Serializable]
public class ChordProgression
{
	public Chord[] verse;
	public Chord[] chorus;
}
