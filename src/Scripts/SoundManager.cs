/*
 * Plays a sound effect or background music, picked by index into se or bgm, on this object's
 * AudioSource.
 */
using UnityEngine;

public class SoundManager : SMonoBehaviour<SoundManager> {
	public AudioClip[] se;
	public AudioClip[] bgm;

	void Start () {
		DontDestroyOnLoad (gameObject);
	}

	public void PlaySE (int i) {
		GetComponent<AudioSource> ().PlayOneShot (se [i]);
	}

	public void PlayBGM (int i) {
		AudioSource source = GetComponent<AudioSource> ();
		source.clip = bgm [i];
		source.Play ();
	}
}
