using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays the drum loop on its AudioSource and, while running, counts sixteenth steps of 15/bpm
/// seconds. The first step comes on the first Update after StartMetronome.
/// </summary>
[System.Serializable]
public class Metronome : MonoBehaviour
{
	public int bpm = 120;
	public int longCount;

	AudioSource _source;
	List<Timeable> _timeables = new List<Timeable>();
	bool _running;
	float _wait;

	public virtual void Awake()
	{
		_source = (AudioSource)GetComponent(typeof(AudioSource));
		_source.loop = true;
	}

	public virtual void SetClip(AudioClip clip)
	{
		_source.clip = clip;
	}

	public virtual void StartMetronome()
	{
		longCount = 0;
		_wait = 0;
		_running = true;
		_source.Play();
	}

	public virtual void StopMetronome()
	{
		_running = false;
		_source.Stop();
	}

	public virtual void Register(Timeable t)
	{
		_timeables.Add(t);
	}

	public virtual void Unregister(Timeable t)
	{
		_timeables.Remove(t);
	}

	public virtual void Update()
	{
		if(!_running)
			return;

		_wait -= Time.deltaTime;
		while(_wait <= 0)
		{
			_wait += 15f / bpm;
			// longCount is the step being told, and goes up after it.
			foreach(Timeable t in _timeables)
			{
				if(longCount % 16 == 0)
					t.DownBeat();
				t.Beat(15000 / bpm);
			}
			longCount++;
		}
	}
}
