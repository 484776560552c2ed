[System.Serializable]
public class MidiNumber
{
	public static string[] NOTES = { "C", "C#", "D", "D#", "E", "F", "F#", "G", "G#", "A", "A#", "B" };

	/// <summary>
	/// A name and octave such as "A#4" to its midi number: C4 is 60, C-1 is 0.
	/// </summary>
	public static int midi(string note)
	{
		int n = note[1] == '#' ? 2 : 1;
		return System.Array.IndexOf(NOTES, note.Substring(0, n)) + 12 * (int.Parse(note.Substring(n)) + 1);
	}
}
