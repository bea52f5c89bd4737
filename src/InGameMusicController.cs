/*
 * Loops the assigned clip on the required audio source, starting it only when silent and pausing
 * only while playing.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class InGameMusicController : MonoBehaviour
{
	public AudioClip inGameMusic;

	public void Play ()
	{
		if (!audio.isPlaying) {
			audio.clip = inGameMusic;
			audio.loop = true;
			audio.Play ();
		}
	}

	public void Pause ()
	{
		if (audio.isPlaying) {
			audio.Pause ();
		}
	}


}
