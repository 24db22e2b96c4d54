/*
 * Pooled trap used by spawnControll: setUp places it at a given x with a random height and
 * optional spin, and unSpawn returns it to the pool, showing an explosion first when explosion is
 * set.
 */
using UnityEngine;

public class trapControll : itemControll
{
    public float minY;
    public float maxY;
    public bool canRotate;
    public string defaultAnim;
    public bool explosion;
    public bool canThrough;
    // Start is called before the first frame update
    void Start()
    {
    }
    public override void unSpawn()
    {
        if (explosion)
        {
            parrentControll.showExplore(this.transform.position);
        }
        parrentControll.unSpawnTrap(this);
        gameObject.SetActive(false);
    }

    public void setUp(float x)
    {
        if (GetComponent<Animator>())
        {
            GetComponent<Animator>().Play(defaultAnim);
        }
        // y is drawn from minY to maxY, and Rotate adds to the current angle.
        this.transform.position = new Vector3(x, Random.Range(minY, maxY), 0);
        if (canRotate)
        {
            this.transform.Rotate(new Vector3(0, 0, Random.Range(0, 360)));
        }
    }
}
