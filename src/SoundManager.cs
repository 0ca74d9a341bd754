/*
 * Play returns at once when sound is off and loads each clip into Sounds on its first use. It
 * creates the AudioSource on the first play, on an object kept across scene loads, and PlayOneShot
 * lets sounds overlap.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the game's sounds on one lasting AudioSource, while the sound switch is on.
/// </summary>
public static class SoundManager {

	public enum SoundType {
		fall,
		gameover2,
		good1,
		good2,
		good3,
		good4,
		good5,
		marimba,
		timer,
	}

	public static Dictionary<SoundType, AudioClip> Sounds = new Dictionary<SoundType, AudioClip> ();

	static AudioSource audioSource;

	public static bool SoundState {
		// Sound defaults to on when it was never set.
		get { return PlayerPrefs.GetInt ("SoundState", 1) == 1; }
		set { PlayerPrefs.SetInt ("SoundState", value ? 1 : 0); }
	}

	public static void Play (SoundType type) {
		if (!SoundState) {
			return;
		}
		if (!Sounds.ContainsKey (type)) {
			Sounds[type] = Resources.Load<AudioClip> ("AudioClip/" + type);
		}
		if (audioSource == null) {
			GameObject go = new GameObject ("SoundManager");
			Object.DontDestroyOnLoad (go);
			audioSource = go.AddComponent<AudioSource> ();
		}
		audioSource.PlayOneShot (Sounds[type]);
	}
}
