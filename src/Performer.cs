using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays a riff of the song's pattern for its name, picked again at each chord, through its
/// synthesizer. Each riff instruction is an index into the conductor's arpeggio.
/// </summary>
[System.Serializable]
public class Performer : MonoBehaviour
{
	public string name;
	public int octave = 3;
	public int intensity;

	public Synthesizer synthesizer;
	public Conductor conductor;
	public MusicManager musicManager;
	public Pattern pattern;
	public Riff riff;

	public virtual void Awake()
	{
		synthesizer = (Synthesizer)GetComponent(typeof(Synthesizer));
		conductor = (Conductor)Managers.instance.GetComponent(typeof(Conductor));
		musicManager = (MusicManager)Managers.instance.GetComponent(typeof(MusicManager));
	}

	public virtual void ClearPerformer()
	{
		riff = null;
	}

	public virtual void SongUpdated()
	{
		pattern = conductor.GetPattern(name);
		PatternAdvanced();
	}

	public virtual void SetIntensity(int value)
	{
		intensity = value;
	}

	public virtual void PatternAdvanced()
	{
		// No pattern before the first song, nor for a performer that the song leaves out.
		if(pattern != null)
			riff = new Riff(pattern.rhythm.GetBeat(musicManager.measureToRank[conductor.drumCount]).line);
	}

	public virtual void PlayPerformer(int step, int delta)
	{
		// The measure ends at the riff's last note, and rests are null.
		if(riff == null || step >= riff.measure.Length || riff.measure[step] == null)
			return;

		RiffInstruction ri = riff.measure[step];
		List<Note> notes = new List<Note>();
		notes.Add(new Note(Pitch(int.Parse(ri.instruction)), ri.duration));
		synthesizer.PlayNotes(notes, delta);
	}

	public virtual int Pitch(int index)
	{
		return Pitch(conductor.arpeggio, index, octave);
	}

	// An index past the last note goes on in the next octave.
	public virtual int Pitch(string[] notes, int index, int octave)
	{
		return MidiNumber.midi(notes[index % notes.Length] + (octave + index / notes.Length));
	}
}
