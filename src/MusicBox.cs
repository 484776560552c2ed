/*
 * Wraps the Metronome on its own object; starting or stopping the box starts or stops the
 * metronome and its drum loop.
 */
using UnityEngine;

[System.Serializable]
public class MusicBox : MonoBehaviour
{
	public Metronome metronome;

	public virtual void Awake()
	{
		metronome = (Metronome)GetComponent(typeof(Metronome));
	}

	public virtual void StartMusicBox()
	{
		metronome.StartMetronome();
	}

	public virtual void StopMusicBox()
	{
		metronome.StopMetronome();
	}
}
