/*
 * Keeps one audio object for music and effects that persists across scene loads. Later copies
 * destroy themselves, so the static helpers use the first instance. musicOff and effectOff gate
 * playback, and checkOnStart reloads both from PlayerPrefs before starting the chosen track.
 * Effects play through audioSource, either once by clip or index, or repeated by a coroutine that
 * can pause the music meanwhile.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SoundControll : MonoBehaviour {
	public static SoundControll instance;

	public AudioSource musicSource, audioSource;

	public bool musicOff,effectOff;
	public AudioClip[] musicClips, effectClips;

	void Awake(){
		//see if music object exists
		if (instance == null) {
			instance = this;
		} else if (instance != this) {
			Destroy (gameObject);
			// Returning here stops the duplicate from restarting music on the instance that
			// survives.
			return;
		}
		DontDestroyOnLoad (gameObject);
		//random music index will play
		PlayMusic (Random.Range(0,4));
	}
	public static void checkOnStart(int index = 0){
		// A stored 1 means off. Any other value means on, including a missing key, which reads as
		// 0.
		instance.musicOff = PlayerPrefs.GetInt (prefKey.musicOff) == 1;
		instance.effectOff = PlayerPrefs.GetInt (prefKey.soundOff) == 1;
		if (instance.musicOff) {
			instance.musicSource.Stop ();
		} else {
			PlayMusic (index);
		}
	}
	public static SoundControll GetInstance(){
		return instance;
	}
	//turn on off music
	public static bool turnOnOffMusic(){
		//return true when music off
		instance.musicOff = !instance.musicOff;
		if (instance.musicOff) {
			instance.musicSource.Stop ();
		} else {
			instance.musicSource.Play ();
		}
		return instance.musicOff;
	}
	//turn on off effect
	public static bool turnOnOffEffect(){
		instance.effectOff = !instance.effectOff;
		return instance.effectOff;
	}
	//play music
	public static void PlayMusic(int index){
		// An index past the end of the clip list keeps the current clip, which still plays if
		// music is on.
		if (index < instance.musicClips.Length) {
			instance.musicSource.clip = instance.musicClips [index];
		}
		if (instance.musicOff) {
			return;
		} else {
			if (instance.musicSource.enabled) {
				instance.musicSource.Play ();
			}
		}
	}

//	chay effect, chi choi 1 lan roi tat luon
	public static void Play2D(AudioClip clip){
		if (instance.effectOff) {
			return;
		}
		instance.audioSource.PlayOneShot (clip);
	}

	public static void PlayEffect(AudioClip clip,int times,bool pauseMusic){
		if (instance.effectOff) {
			return;
		}
		instance.playEffectBytimes (clip, times, pauseMusic);
	}

	private void playEffectBytimes(AudioClip clip, int times, bool pauseMusic) {
		StartCoroutine (playEffectByTimes (clip, times, pauseMusic));
	}

	IEnumerator playEffectByTimes(AudioClip clip, int times, bool pauseMusic) {
		if (clip == null) {
			yield break;
		}

		if (pauseMusic) {
			musicSource.Pause ();
		}

		audioSource.clip = clip;
		for (int i = 0; i < times; i++) {

			audioSource.Play ();

			// Each repeat waits the clip length plus 0.1 seconds, so a 2-second clip played 3
			// times takes about 6.3 seconds.
			yield return new WaitForSeconds (clip.length + 0.1f);
		}
		// Music resumes only if this coroutine paused it and music has not been switched off
		// meanwhile.
		if (pauseMusic && !musicOff) {
			musicSource.Play ();
		}
	}


//	tim index clip da dinh ten san de chay
	public static void playOneShotEffect(int index){
		// The instance check lets this be called before the singleton exists; the other static
		// helpers have no such check.
		if (!instance || instance.effectOff) {
			return;
		}
		instance.audioSource.PlayOneShot (instance.effectClips[index]);
	}

	public static void playWrongSellect(){
		if (instance.effectOff) {
			return;
		}
		// The int upper bound is exclusive, so this picks effect 2, 3 or 4. It is skipped if
		// audioSource is already playing.
		int rd = Random.Range (2, 5);
		if (!instance.audioSource.isPlaying) {
			instance.audioSource.PlayOneShot (instance.effectClips [rd]);
		}
	}


}
