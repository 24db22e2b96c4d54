/*
 * Runs a shark that chases target. Each frame it turns toward the target by a random slerp step.
 * Within 2 units it lunges with a one-second boost, and within 10 units it raises a warning once.
 * Hitting a trap kills it, adds 10 points and lets it fall under gravity. restart, called 5
 * seconds later, puts it back 18 units behind the target. timeRun adds 0.1 to speed for every 10
 * seconds alive.
 */
using UnityEngine;

public class enemyControll : characterControll {
	public GameObject target;

	bool beMissle;
	int timeCount;

	bool notCheckHit;
	bool showWarning;


	public override void Start(){
		base.Start ();
		// The sprite is mirrored on y, and move applies this scale whenever the velocity points
		// left.
		flipScale = new Vector3 (orgScale.x *1, orgScale.y * -1, orgScale.z);
		restart ();
		InvokeRepeating ("timeRun", 1, 1);
	}
	public void restart(){
		showWarning = false;
		speed = 2;
		playAnim ("swimming");
		transform.position = target.transform.position - new Vector3 (18, 0, 0);
		died = false;
		rigid.gravityScale = 0;
		this_collider.isTrigger = true;
		playAnim ("swimming");
		timeCount = 0;
		showStar (false);
	}
	void Update(){
		if (gameControll.instance.isPausing) {
			return;
		}
		if (!died && target) {

			// After a death, notCheckHit blocks further trap hits until the shark comes within 8
			// units of the target.
			if (notCheckHit && Vector3.Distance (transform.position, target.transform.position) <= 8) {
				notCheckHit = false;
			}

			Vector3 dir = target.transform.position - transform.position;
			// Atan2(-x, y) gives the z angle that points local up at the target. A dir of (0,1)
			// gives 0 degrees and (-1,0) gives 90.
			float angle = Mathf.Atan2(-dir.x ,  dir.y ) * Mathf.Rad2Deg;

			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, 0, angle), Random.Range(0f,0.08f));

			if (!beMissle && Vector3.Distance(transform.position,target.transform.position) <2) {	
				playAnim ("swimOpenMo");

				// beMissle stays true until changeSpeedDone runs, so the lunge fires once per
				// boost.
				increaseSpeedByTime (speed + 1,1);
				beMissle = true;
			}
			if (!showWarning && Vector3.Distance(transform.position,target.transform.position) <10) {
				showWarning = true;
				gameControll.instance.warning ();
			}
			move ();
		}
	}

	void timeRun(){
		if (!died) {
			timeCount++;
			// InvokeRepeating keeps calling timeRun while the shark is dead, but only seconds
			// alive are counted.
			if (timeCount == 10) {
				speed += 0.1f;
				timeCount = 0;
			}
		}
	}

	public override void changeSpeedDone(){
		if (!died) {
			playAnim ("swimming");
		}
		beMissle = false;
	}

	public void OnTriggerEnter2D(Collider2D coll){

		if (coll.tag == "trap" && !notCheckHit) {

			if (coll.gameObject.GetComponent<trapControll> () != null) {
				if (coll.gameObject.GetComponent<trapControll> ().explosion) {
					coll.gameObject.GetComponent<trapControll> ().unSpawn ();
				}
			}

			SoundControll.playOneShotEffect (0);
			died = true;
			playAnim ("hitOb");
			speed = 0;
			move ();
			rigid.gravityScale = 1;
			// With gravity on and the trigger off, the dead body falls and collides physically.
			this_collider.isTrigger = false;
			Invoke ("restart", 5);
			notCheckHit = true;
			showStar (true);
			gameControll.instance.addScore (10);
		}
	}
	public void eating(){
		speed = 0;
		move ();
		playAnim ("eat");
	}

}
