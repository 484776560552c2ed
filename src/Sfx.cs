/*
 * Waits delta milliseconds, plays the clip at the set volume on a new AudioSource, then destroys
 * its own object.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Sfx : MonoBehaviour
{
	public AudioClip sound;
	public float volume;

	public virtual IEnumerator PlaySound(int delta)
	{
		yield return new WaitForSeconds(delta / 1000f);

		AudioSource source = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
		source.clip = sound;
		source.volume = volume;
		source.Play();
		Destroy(gameObject);
	}
}
