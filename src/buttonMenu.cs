/*
 * Handles the main menu buttons: 0 loads scene 1 and 1 toggles all audio.
 */
using UnityEngine.UI;
using UnityEngine;

public class buttonMenu : MonoBehaviour {
	public GameObject btnSound;
	// Use this for initialization
	void Start () {
	}
	
	public void buttonClick(int num){
		SoundControll.playOneShotEffect(2);
		if (num == 0) {
			loadingScenes.instance.loadingScene (1);
		} else if (num == 1) {
			// AudioListener.pause mutes every source at once. Both SoundControll flags copy it so
			// that later music and effect calls follow the same state, and the icon turns black
			// while muted.
			AudioListener.pause = !AudioListener.pause;
			SoundControll.instance.musicOff = AudioListener.pause;
			SoundControll.instance.effectOff = AudioListener.pause;
			if (AudioListener.pause) {
				btnSound.transform.GetChild (0).GetComponent<Image> ().color = Color.black;
			} else {
				btnSound.transform.GetChild (0).GetComponent<Image> ().color = Color.white;
			}
		}
	}
}
