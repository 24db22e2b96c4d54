/*
 * Moves the player character and reports each move. While the button is held, the stick axes steer
 * and move it, and forward progress adds score. move() keeps it within y -4 to 4 and right of the
 * camera's left edge, then passes x to stickMoving, which the spawner uses to advance the world.
 * Trigger contacts decide the outcome: a trap with canThrough lets the player pass through, any
 * other trap or an enemy ends the game after one second, and an active shield ignores both.
 */
using System;
using UnityEngine;

public class stick_controll : characterControll
{
    /// <summary>
    /// Set in Awake, so the last instance awoken is the one reachable here.
    /// </summary>
    public static stick_controll instance;
    /// <summary>
    /// Invoked with the player's x after every move(); null while nothing is subscribed.
    /// </summary>
    public Action<float> stickMoving;
    public GameObject shield;
    public bool isProtected = false;
    private int currentCoin;
    /// <summary>
    /// Whole x units already scored.
    /// </summary>
    private int curPos;
    /// <summary>
    /// True while passing through a canThrough trap; it blocks input and further trap hits until
    /// the trigger exit.
    /// </summary>
    private bool moveThrough;
    public void Awake()
    {
        instance = this;
    }

    public override void Start()
    {
        base.Start();
        // Mirror of orgScale along x.
        flipScale = new Vector3(orgScale.x * -1, orgScale.y, orgScale.z);
    }
    // Update is called once per frame
    void Update()
    {
        if (gameControll.instance.isPausing)
            return;
        if (died == false && moveThrough == false)
        {
            // Pressing starts swimming at speed 2, and releasing stops it.
            if (Input.GetMouseButtonDown(0))
            {
                moving = true;
                playAnim("swimming");
                speed = 2f;
            }

            if (moving == true)
            {
                float _horizontal = CnControls.CnInputManager.GetAxis("Horizontal");
                float _vertical = CnControls.CnInputManager.GetAxis("Vertical");
                if (_horizontal != 0 || _vertical != 0)
                {
                    // Atan2(-h, v) turns the sprite's up direction toward the stick: straight up
                    // gives 0 degrees and right gives -90. Slerp covers 6.8% of the remaining
                    // angle each frame.
                    float targetAngle = Mathf.Atan2(-_horizontal, _vertical) * Mathf.Rad2Deg;
                    Quaternion newTargetAngle = Quaternion.Euler(new Vector3(0, 0, targetAngle));
                    transform.rotation = Quaternion.Slerp(transform.rotation, newTargetAngle, 0.068f);
                    move();
                    // Only forward progress scores. From curPos 10 to x 12.7, 2 is added and
                    // curPos becomes 12; moving back adds nothing until x passes 12 again.
                    int _gained = (int)transform.position.x - curPos;
                    if (_gained > 0)
                    {
                        gameControll.instance.addScore(_gained);
                        curPos = (int)transform.position.x;
                    }
                }
            }

            if (Input.GetMouseButtonUp(0))
            {
                moving = false;
                speed = 0;
                playAnim("idle");
                // move() runs again after the reset so the clamps and the stickMoving report apply
                // to the stopped pose.
                transform.rotation = Quaternion.identity;
                move();
            }
        }
    }

    public override void move()
    {
        base.move();
        if (transform.position.y > 4)
        {
            Vector2 pos = transform.position;
            transform.position = new Vector2(pos.x, 4);
        }
        if (transform.position.y < -4)
        {
            Vector2 pos = transform.position;
            transform.position = new Vector2(pos.x, -4);
        }

        // Viewport x 0 is the camera's left edge; the player stays 0.5 units to its right.
        float leftCam = Camera.main.ViewportToWorldPoint(new Vector2(0, 1)).x + 0.5f;
        if (transform.position.x < leftCam)
        {
            Vector2 pos = transform.position;
            transform.position = new Vector2(leftCam, pos.y);
        }

        if (stickMoving != null)
        {
            stickMoving(transform.position.x);
        }
    }

    public void OnTriggerEnter2D(Collider2D coll)
    {
        if (gameControll.instance.isPausing)
            return;
        // With the shield up, both traps and enemies are ignored.
        if (isProtected == false)
        {
            if (coll.tag == "trap")
            {
                if (moveThrough)
                    return;
                if (coll.gameObject.GetComponent<trapControll>() != null)
                {
                    // A pass-through trap turns the player sideways toward it, -90 degrees when
                    // the trap is to the right, and returns before any death handling.
                    if (coll.gameObject.GetComponent<trapControll>().canThrough == true)
                    {
                        moveThrough = true;
                        if (transform.position.x < coll.transform.position.x)
                        {
                            transform.rotation = Quaternion.Euler(0, 0, -90);
                        }
                        else
                        {
                            transform.rotation = Quaternion.Euler(0, 0, 90);
                        }
                        move();
                        return;
                    }
                    else if (coll.gameObject.GetComponent<trapControll>().explosion)
                    {
                        // An explosive trap touched directly plays its explosion and goes back to
                        // the pool; death follows.
                        coll.gameObject.GetComponent<trapControll>().unSpawn();
                    }
                }

                // The collider can belong to a child of the trap, so the parent is checked too.
                if (coll.transform.parent != null && coll.transform.parent.gameObject.GetComponent<trapControll>() != null)
                {
                    if (coll.transform.parent.gameObject.GetComponent<trapControll>().explosion)
                    {
                        coll.transform.parent.gameObject.GetComponent<trapControll>().unSpawn();
                    }
                }
                SoundControll.playOneShotEffect(1);
                died = true;
                playAnim("hitOb");
                speed = 0;
                move();
                // Gravity and a solid collider let the body fall, and endGame runs after one
                // second.
                rigid.gravityScale = 1f;
                this_collider.isTrigger = false;
                Invoke("playEndGame", 1f);
                showStar(true);
            }
            if (coll.tag == "enemy")
            {
                SoundControll.playOneShotEffect(1);
                died = true;
                playAnim("hitOb");
                speed = 0;
                move();
                // Pausing at once makes Update and both trigger handlers return early from here
                // on.
                gameControll.instance.isPausing = true;
                coll.gameObject.GetComponent<enemyControll>().eating();
                Invoke("playEndGame", 1f);
            }
        }
    }

    public void OnTriggerExit2D(Collider2D coll)
    {
        if (gameControll.instance.isPausing)
            return;
        if (coll.tag == "trap")
        {
            // Leaving a pass-through trap ends the pass: upright, stopped and idle.
            if (coll.gameObject.GetComponent<trapControll>() != null && coll.gameObject.GetComponent<trapControll>().canThrough == true)
            {
                if (moveThrough == false)
                    return;
                transform.rotation = Quaternion.Euler(0, 0, 0);
                moveThrough = false;
                speed = 0;
                playAnim("idle");
                move();
                return;
            }
        }
    }

    private void playEndGame()
    {
        gameControll.instance.endGame();
    }

    public void increaseCoin()
    {
        currentCoin++;
        if (currentCoin >= 10)
        {

        }
    }

    public void showShied()
    {
        // Calls while the shield is up are ignored, so the 3 second timer is not restarted.
        if (!isProtected)
        {
            isProtected = true;
            shield.SetActive(true);
            Invoke("hideShield", 3F);
        }
    }

    void hideShield()
    {
        isProtected = false;
        shield.SetActive(false);
    }
}
