/*
 * Runs a power-up button that costs coins. It listens to gameControll's coin-change event and can
 * be used once the total reaches coinRequire. On click it spends those coins for a speed boost, a
 * shield, or both.
 */
using UnityEngine;
using UnityEngine.UI;

public class buttonInGame : MonoBehaviour {
	public int coinRequire;
	public bool speed;
	public bool protect;

	private bool canClick;
	private Slider this_slider;

	// Use this for initialization
	void Start () {
		// canClick changes only through this event, so the button does nothing until the first
		// coin change arrives.
		gameControll.instance.onCoinChange += checkCoinGet;
		this_slider = transform.Find ("slide").GetComponent<Slider> ();
	}
	
	public  void OnThisClick(){
		SoundControll.playOneShotEffect (2);
		if (canClick) {
			if (speed) {
				gameControll.instance.increaseStickSpeed ();
			}
			if (protect) {
				gameControll.instance.showStickProtect ();
			}
			gameControll.instance.addCoin (-coinRequire);
		}
	}

	public void checkCoinGet(int coin){
		if (coin >= coinRequire) {
			canClick = true;
		} else {
			canClick = false;
		}
		this_slider.value = coin;
	}
}
