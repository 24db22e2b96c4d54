/*
 * Drives the in-game HUD: coin and score labels, the end board, a timed warning and pause.
 * Numbered buttons go through buttonClick, which either asks loadingScenes for a scene or changes
 * the pause state. Pausing writes gameControll.instance.isPausing and Time.timeScale together.
 */
using UnityEngine.UI;
using UnityEngine;

public class UIControll : MonoBehaviour {
	public Text coinText,scoreText,textShow;
	public GameObject endBoard,btnPause,btnContinue,warning;

	void Start () {
		showCoin (0);
		showScore (0);
	}

	public void showScore(int score){
		// Child 0 is shown once the score passes the stored best, and nothing here hides it
		// again.
		if (score > valueSave.instance.highestScore) {
			scoreText.transform.GetChild (0).gameObject.SetActive (true);
		}
		scoreText.text = "Score:" + score;
	}


	public void showEnd(int score){
		endBoard.SetActive (true);
		endBoard.transform.Find ("txtScore").GetComponent<Text> ().text = score.ToString();
		endBoard.transform.Find ("txtHighestScore").GetComponent<Text> ().text = valueSave.instance.highestScore.ToString();
	}
	/// <summary>
	/// Numbers 5 and 10 load build indices 0 and 1. Numbers 9 and 11 pass -1, which loadingScenes
	/// turns into a reload of the active scene. Number 12 resumes and 13 pauses. Any other number
	/// only plays the click sound.
	/// </summary>
	public void buttonClick(int num){
		SoundControll.playOneShotEffect (2);
		if (num == 5) {
			loadingScenes.instance.loadingScene (0);
		}
		else if (num == 9) {
			loadingScenes.instance.loadingScene (-1);
		}
		else if (num == 10) {
			loadingScenes.instance.loadingScene (1);
		}
		else if (num == 11) {
			loadingScenes.instance.loadingScene (-1);
		}
		else if (num == 12){
			pauseGame (false);
		}
		else if (num == 13){
			pauseGame (true);
		}
	}

	public void showCoin(int num){
		coinText.text = "Coin: " + num.ToString ();
	}

	public void showTextNeed (string txt){
		textShow.text = txt;
	}

	public void textChange(){
		gameControll.instance.changeTextFind ();
	}
	/// <summary>
	/// A timeScale of 0 stops time-scaled motion and timers. isPausing is the flag that Update
	/// methods such as enemyControll's check before doing their own work.
	/// </summary>
	public void pauseGame(bool val){
		btnContinue.SetActive (val);
		gameControll.instance.isPausing = val;
		if (val) {
			Time.timeScale = 0;
		} else {
			Time.timeScale = 1;
		}
	}

	public void showWarning(){
		warning.SetActive (true);
		// Invoke runs on scaled time, so during a pause the warning stays up until play resumes.
		Invoke ("hideWarning", 3);
	}
	void hideWarning(){
		warning.SetActive (false);
	}
}
