using UnityEngine;

public class useItemControll : itemControll
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public override void unSpawn()
    {
        parrentControll.unSpawnItem(this);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// A coin touched by the player plays sound 3, adds one coin and goes back to the pool.
    /// </summary>
    public void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.tag == "Player")
        {
            SoundControll.playOneShotEffect(3);
            gameControll.instance.addCoin(1);
            unSpawn();
        }
    }
}
