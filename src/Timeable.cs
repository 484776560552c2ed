/// <summary>
/// Told by the Metronome of each sixteenth step (delta: the step's length in ms) and of the first
/// step of each 16-step measure.
/// </summary>
public interface Timeable
{
	void Beat(int delta);
	void DownBeat();
}
