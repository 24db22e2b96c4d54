/*
 * Acts as the scene-wide hub, reached through the static instance set in Awake. It holds score,
 * coins and pause state, passes changes on to UIControll, and sends power-ups to the stick
 * character. Adding coins also adds the same amount to score, but spending coins never lowers it.
 */
using UnityEngine;

public class gameControll : MonoBehaviour{
	public static gameControll instance;

	public System.Action<int> onCoinChange;

	public bool isPausing;

	public float timeRuning;
	public int totalTime;
	public int score;
	public UIControll uiControll;

	public int indexMusic;

	public Sprite[] bgSp;

	public GameObject bgMain;

	public stick_controll stickMan;
	public enemyControll shark;

	int numBackround;

	int currentCoin;
	public void Awake(){

		indexMusic = Random.Range (1, 5);

		instance = this;
	}
	public void Start(){
		SoundControll.checkOnStart (indexMusic);
	}

	public void startGame(){
	}

	public void Update(){
	}

	public void addScore(int num){
		score += num;
		uiControll.showScore(score);
	}

	public void checkBackGround(int num){
		numBackround += num;
	}

	public void addCoin(int num){

		if(num > 0){

			addScore(num);
		}

		// Listeners such as buttonInGame get the new total before the label updates. With no
		// subscriber, the null check skips the call.
		currentCoin += num;
		if (onCoinChange != null) {
			onCoinChange.Invoke (currentCoin);
		}
		uiControll.showCoin (currentCoin);
	}

	public void completeSellect(){
	}

	/// <summary>
	/// savepref runs before showEnd, which reads valueSave.instance.highestScore for the best-score
	/// label.
	/// </summary>
	public void endGame(){
		isPausing = true;
		savepref();
		uiControll.showEnd (score);
	}

	public void changeTextFind(){
	}

	public void pausing(bool val){
		isPausing = val;
	}

	public void increaseStickSpeed(){
		stickMan.increaseSpeedByTime(4,2);
	}
	public void showStickProtect(){
		stickMan.showShied ();
	}

	public void savepref(){
		valueSave.instance.setPref (score);
	}

	public void warning(){
		uiControll.showWarning();
	}
}
