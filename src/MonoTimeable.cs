/*
 * An abstract MonoBehaviour base that leaves every member to its subclass. Those members cover
 * setting up and starting audio, choosing songs, moods and melodies, following tempo and intensity
 * changes, and taking the Metronome's Beat and DownBeat calls as a Timeable. MMTimeable can stand
 * in for it at the Metronome and forward both calls.
 */
using UnityEngine;

[System.Serializable]
public abstract class MonoTimeable : MonoBehaviour, Timeable
{
	public abstract void Awake();
	public abstract void Start();
	public abstract void Instantiate();
	public abstract void StartAudio();
	public abstract void StopAudio();
	public abstract void NewSong();
	public abstract void AddMelody(int amount);
	public abstract void SelectMood();
	public abstract void DownBeat();
	public abstract void Beat(int delta);
	public abstract void QueuePlay(int delta);
	public abstract void ClearAllPerformers();
	public abstract void PlayAllPerformers(int delta);
	public abstract void PatternAdvanced();
	public abstract void PlayMood(int delta);
	public abstract void UpdateBPM(float ratio);
	public abstract void UpdateBPMTime(float ratio);
	public abstract void SetIntensity(int value);
	public abstract void PlaySound(string name, int delta);
	/// <summary>
	/// Returns an AudioClip, the kind that Metronome.SetClip takes for its loop.
	/// </summary>
	public abstract AudioClip GetNextDrumLoop();
	public abstract void ShuffleDrumList();
	public abstract void PlayMelody(int delta);
	public abstract int FindClosestKey(int midiNumber, string[] validKeys);

	/// <summary>
	/// A read-only property here, unlike Metronome's public longCount field.
	/// </summary>
	public abstract int longCount { get; }
	public abstract Mood currentMood { get; }
	public abstract MusicBox musicBox { get; }
	public abstract int intensity { get; set; }
}
