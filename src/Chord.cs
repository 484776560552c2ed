/// <summary>
/// A chord's note names; NOTES is the same array as MidiNumber's twelve sharp-spelled names.
/// </summary>
[System.Serializable]
public class Chord
{
	public static string[] NOTES = MidiNumber.NOTES;

	public string[] notes;
}
