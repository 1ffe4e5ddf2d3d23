/*
 * Plays mClip on this object's AudioSource at start, unless that source is already playing.
 */
using UnityEngine;
public class PlaySound : MonoBehaviour {
	public AudioClip mClip;

	AudioSource audio;
	// Use this for initialization
	void Start () {
		audio = GetComponent<AudioSource>();
		if (!audio.isPlaying) {
			audio.clip = mClip;
			audio.Play ();
		}
	}
}
