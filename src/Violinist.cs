/// <summary>
/// Plays the chord's scale, counting from the conductor's central note in its central octave.
/// </summary>
[System.Serializable]
public class Violinist : Performer
{
	public override int Pitch(int index)
	{
		return Pitch(conductor.scale, conductor.centralNote + index, conductor.centralOctave);
	}
}
