/*
 * Provides the base movement for characters driven by a Rigidbody2D. move sets the velocity along
 * the local up axis at speed and flips the first child by scale when heading left.
 * increaseSpeedByTime runs a coroutine that swaps speed and doubles the animation speed for a set
 * time. Afterwards it calls the virtual changeSpeedDone hook for subclasses.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class characterControll : MonoBehaviour {

	public Rigidbody2D rigid;
	public Animator anim;
	public float speed;
	public bool moving;
	public int flipVal;
	public bool isChangingSpeed;

	public Vector3 orgScale,flipScale;

	public bool died;

	public Collider2D this_collider;

	public GameObject star;
	// Use this for initialization
	public virtual void Start () {
		rigid = GetComponent<Rigidbody2D> ();
		anim = transform.GetChild (0).gameObject.GetComponent<Animator> ();
		orgScale = transform.GetChild (0).localScale;
		this_collider = GetComponent<Collider2D> ();
	}

	public virtual void  move(){
		if (rigid) {
			rigid.velocity = transform.up  * speed ;

			if (rigid.velocity.x < 0) {
				transform.GetChild (0).localScale = flipScale;
				flipVal = -1;
			} else {
				transform.GetChild (0).localScale = orgScale;
				flipVal = 1;
			}
		}

	}

	public void playAnim(string aName){
		if (anim) {
			anim.Play (aName);
		}
	}

	public void changeSpeed(float num){
		speed = num;
	}

	public void increaseSpeedByTime(float num,float times){
		
		// The flag drops requests that arrive during a running boost, so boosts never stack.
		if (!isChangingSpeed) {
			isChangingSpeed = true;
			StartCoroutine (changeSpeedTime(num,times));
		}
	}

	IEnumerator changeSpeedTime(float num,float times){
		// Speed is saved before the swap and put back after it, so any speed set during the wait
		// is replaced. For example, speed 2 boosted to 3 for 1 second returns to 2.
		float oldSpeed = speed;
		speed = num;
		anim.speed = 2f;
		yield return new WaitForSeconds (times);
		speed = oldSpeed;
		anim.speed = 1f;
		isChangingSpeed = false;
		changeSpeedDone ();
	}
	public virtual void changeSpeedDone(){
		
	}

	public void showStar(bool val){
		star.SetActive (val);
	}

}
