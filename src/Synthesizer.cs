using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Plays each note as the sample of its midi number, on an AudioSource of its own, for its
/// duration in sixteenths at the tempo of the music box that it sits under.
/// </summary>
[System.Serializable]
public class Synthesizer : MonoBehaviour
{
	public string samples = "Samples/Synth/";

	public virtual void PlayNotes(List<Note> notes, int delta)
	{
		foreach(Note note in notes)
			StartCoroutine(PlayNote(note, delta));
	}

	public virtual IEnumerator PlayNote(Note note, int delta)
	{
		yield return new WaitForSeconds(delta / 1000f);

		AudioSource source = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
		source.clip = (AudioClip)Resources.Load(samples + note.midiNumber);
		source.Play();

		Metronome metronome = (Metronome)transform.parent.GetComponent(typeof(Metronome));
		yield return new WaitForSeconds(note.duration * 15f / metronome.bpm);
		Destroy(source);
	}
}
