/*
 * Pools coins, traps and explosions and places them ahead of the player as the world advances in
 * segments of bgWide units. The player's stickMoving event feeds x into checkBackground, which
 * turns it into a segment number. bgShowing then keeps backgrounds at that segment and the next,
 * recycling the lowest-numbered one, and has checkCreateTrapItem fill a newly reached segment.
 * Filling draws a random coin shape and perhaps a trap, tags each object with the segment, then
 * returns objects two or more segments behind to their pools.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class spawnControll : MonoBehaviour
{
    public Transform listItems;
    public Transform listTraps;
    public Transform backGround;
    public GameObject[] itemPref;
    public GameObject[] trapsPref;
    public GameObject exploPref;
    public GameObject backGroundPref;

    /// <summary>
    /// Highest segment that has had coins and traps generated; spawned objects copy it into
    /// backGroundIndex so they can be recycled later.
    /// </summary>
    private int trapIndexCreated;
    /// <summary>
    /// Segment the player is nearest, as last computed by checkBackground; starts at 0.
    /// </summary>
    private int currentBgStt;

    /// <summary>
    /// Free objects sit in the pool lists and active ones in the using lists; each spawn or unspawn
    /// moves an object from one list of a pair to the other.
    /// </summary>
    private List<useItemControll> itemPool = new List<useItemControll>();
    private List<trapControll> trapsPool = new List<trapControll>();
    private List<GameObject> explosionPool = new List<GameObject>();
    public List<bgControll> backGroundPool = new List<bgControll>();

    private List<useItemControll> itemUsing = new List<useItemControll>();
    private List<trapControll> trapUsing = new List<trapControll>();
    private List<GameObject> exploUsing = new List<GameObject>();
    /// <summary>
    /// World width of one background; segment n starts at x = n * bgWide, so segment 2 starts at
    /// 33.712.
    /// </summary>
    private float bgWide = 16.856F;
    // Start is called before the first frame update
    void Start()
    {
        // Pools must exist before any random fill draws from them, and the subscription makes
        // every player move drive the background and spawn checks.
        setupItem();
        stick_controll.instance.stickMoving += checkBackground;
        // Segment 0 gets coins only; segments 1 and 2 get coins and perhaps a trap, and
        // trapIndexCreated ends at 2.
        createRandomItem();
        checkCreateTrapItem(1);
        checkCreateTrapItem(2);
    }

    // Update is called once per frame
    void Update()
    {

    }
    private void createItem(int index)
    {
        // Ids past the prefab list are ignored, so getItems can return fewer objects than asked
        // for.
        if(index >= itemPref.Length)
        {
            return;
        }
        GameObject ob = Instantiate(itemPref[index], new Vector3(0,100,0), Quaternion.identity, listItems);
        itemPool.Add(ob.GetComponent<useItemControll>());
        ob.GetComponent<useItemControll>().parrentControll = this;
    }

    private void createTrap(int indexs)
    {
        GameObject ob = Instantiate(trapsPref[indexs], new Vector3(0,100,0), Quaternion.identity, listTraps);
        trapsPool.Add(ob.GetComponent<trapControll>());
        ob.GetComponent<trapControll>().parrentControll = this;
        // Traps start hidden; the single-position spawnTrap activates them.
        ob.SetActive(false);
    }
    private void createBackround(int stt = 0)
    {
        GameObject ob = Instantiate(backGroundPref, backGround);
        backGroundPool.Add(ob.GetComponent<bgControll>());
        ob.GetComponent<bgControll>().parrentControll = this;
        // Background number stt is placed at stt * bgWide.
        ob.GetComponent<bgControll>().setUp(stt, stt * bgWide);
    }

    private void createExplore()
    {
        GameObject ob = Instantiate(exploPref, listItems);
        explosionPool.Add(ob);
    }
    private void setupItem()
    {
        // Three backgrounds cover segments 0 to 2, and three explosions seed the rotation used by
        // showExplore; each item prefab gets 50 pooled copies and each trap prefab 2.
        for (int s = 0; s < 3; s++)
        {
            createBackround(s);
             createExplore();
        }
        for (int i = 0; i < itemPref.Length; i++)
        {
            for (int j = 0; j < 50; j++)
            {
                createItem(i);
            }
        }
        for (int i = 0; i < trapsPref.Length; i++)
        {
            for (int k = 0; k < 2; k++)
            {
                createTrap(i);
            }
        }
    }

    public void unSpawnItem(useItemControll ob)
    {
        // The Contains check keeps a second unSpawn of the same object from adding it to the free
        // pool twice.
        if (itemUsing.Contains(ob))
        {
            itemUsing.Remove(ob);
            itemPool.Add(ob);
        }
    }

    public void unSpawnTrap(trapControll ob)
    {
        if (trapUsing.Contains(ob))
        {
            trapUsing.Remove(ob);
            trapsPool.Add(ob);
        }
    }

    /// <summary>
    /// Returns up to num free pooled objects with this id and makes more when too few.
    /// </summary>
    private List<useItemControll> getItems(int id, int num)
    {
        List<useItemControll> ob;
        ob = itemPool.Where(s => s.id == id).ToList();

        if (num > ob.Count)
        {
            // ob is a copy, so its Count stays fixed while the loop runs: asking for 7 with 4 free
            // creates 3, and then the pool is filtered again.
            for (int i = 0; i < num - ob.Count; i++)
            {
                createItem(id);
            }
            ob = itemPool.Where(s => s.id == id).ToList();
        }
        // Take caps the result at num when more are free.
        return ob.Take(num).ToList();
    }

    private List<trapControll> getTraps(int id, int num)
    {
        List<trapControll> ob;
        ob = trapsPool.Where(s => s.id == id).ToList();

        if (num > ob.Count)
        {
            // Same top-up scheme as getItems, for traps.
            for (int i = 0; i < num - ob.Count; i++)
            {
                createTrap(id);
            }
            ob = trapsPool.Where(s => s.id == id).ToList();
        }
        return ob.Take(num).ToList();
    }
    public void spawnItem(int id, int num, Vector3[] pos)
    {
        // pos needs an entry for each returned object; each object is tagged with the current
        // trapIndexCreated segment and activated.
        List<useItemControll> obs = getItems(id, num);

        for (int i = 0; i < obs.Count; i++)
        {
            if (obs[i] != null)
            {
            obs[i].backGroundIndex = trapIndexCreated;
            obs[i].transform.position = pos[i];
            itemPool.Remove(obs[i]);
            itemUsing.Add(obs[i]);
            obs[i].gameObject.SetActive(true);
            }
        }
    }

    public void spawnTrap(int id, int num, Vector3[] pos)
    {
        List<trapControll> obs = getTraps(id, num);

        for (int i = 0; i < obs.Count; i++)
        {
            // This overload places the traps and moves them to the using list, but it leaves their
            // active state and segment tag as they were.
            obs[i].transform.position = pos[i];
            trapsPool.Remove(obs[i]);
            trapUsing.Add(obs[i]);
        }
    }
    public void spawnTrap(int id, Vector3 pos)
    {
        Debug.Log(trapIndexCreated);
        List<trapControll> obs = getTraps(id, 1);

        for (int i = 0; i < obs.Count; i++)
        {
            // setUp reads only pos.x; the trap draws its own y from its range.
            obs[i].setUp(pos.x);
            obs[i].backGroundIndex = trapIndexCreated;
            obs[i].gameObject.SetActive(true);
            trapsPool.Remove(obs[i]);
            trapUsing.Add(obs[i]);
        }
    }

    /// <summary>
    /// Left-aligned rows of coins (item 0): coin j of row i sits at startPos + (j * posPerOne, -i *
    /// distanceLine), so rows step downward.
    /// </summary>
    public void createLineCoins(int[] numPerLine, Vector3 startPos, float posPerOne, float distanceLine)
    {
        for (int i = 0; i < numPerLine.Length; i++)
        {
            Vector3[] pos = new Vector3[numPerLine[i]];
            for (int j = 0; j < numPerLine[i]; j++)
            {
                pos[j] = startPos + new Vector3(j * posPerOne, -i * distanceLine, 0);
            }
            spawnItem(0, numPerLine[i], pos);
        }
    }
    public void createLineCoins2(int[] numPerLine, Vector3 startPos, float posPerOne, float distanceLine)
    {
        for (int i = 0; i < numPerLine.Length; i++)
        {
            Vector3[] pos = new Vector3[numPerLine[i]];
            for (int j = 0; j < numPerLine[i]; j++)
            {
                // Rows are centred on startPos.x. Odd counts use offsets of (j - n/2) steps, so n
                // = 3 gives -1, 0, 1. Even counts shift by half a step so that no coin sits on the
                // centre, so n = 4 gives -1.5, -0.5, 0.5, 1.5.
                if (numPerLine[i] % 2 != 0)
                {
                    int middle = numPerLine[i] / 2;
                    pos[j] = startPos + new Vector3((j - middle) * posPerOne, -i * distanceLine, 0);
                }
                else
                {
                    int middle = numPerLine[i] / 2;
                    if (j < middle)
                    {
                        pos[j] = startPos + new Vector3((j - middle) * posPerOne + posPerOne/2, -i * distanceLine, 0);
                    }
                    else
                    {
                        pos[j] = startPos + new Vector3((j + 1 - middle) * posPerOne - posPerOne/2, -i * distanceLine, 0);

                    }
                }
            }
            spawnItem(0, numPerLine[i], pos);
        }
    }

    /// <summary>
    /// Builds a diamond, with rows 1..n then n-1 down to 0. For n=3 that gives 1,2,3,2,1,0.
    /// </summary>
    public void createSquareCoins(int squareLenght, Vector3 startPos, float posPerOne, float distanceLine)
    {
        // The zero-length last row spawns nothing, because getItems returns an empty list for num
        // 0.
        int[] numPerLine = new int[squareLenght * 2];
        int numStt = 1;
        for (int i = 0; i < squareLenght * 2; i++)
        {
            numPerLine[i] = numStt;
            if (i < squareLenght - 1)
            {

                numStt += 1;
            }
            else
            {
                numStt -= 1;
            }
        }
        createLineCoins2(numPerLine, startPos, posPerOne, distanceLine);
    }

    public void createTriangleCoins(int triLenght, Vector3 startPos, float posPerOne, float distanceLine)
    {
        // Rows grow from 1 to triLenght and are centred, so the apex is at startPos and the base
        // spans triLenght - 1 steps.
        int[] numPerLine = new int[triLenght];
        int numStt = 1;
        for (int i = 0; i < triLenght; i++)
        {
            numPerLine[i] = numStt;
            numStt += 1;
        }
        createLineCoins2(numPerLine, startPos, posPerOne, distanceLine);
    }

    public void createHeartCoins(int heartLenght, Vector3 startPos, float posPerOne, float distanceLine)
    {
        // Even sizes drop by one, so 4 becomes 3.
        heartLenght = (heartLenght % 2 == 0)? heartLenght -1: heartLenght;
        createTriangleCoins(heartLenght, startPos, posPerOne, distanceLine);
        // The second lobe's apex is heartLenght steps to the right; with n = 3 and a step of 0.75,
        // the apexes are at 0 and 2.25.
        createTriangleCoins(heartLenght, startPos + new Vector3(heartLenght * posPerOne, 0, 0), posPerOne, distanceLine);
        int[] numPerLine = new int[heartLenght * 2-1];
        for (int i = 0; i < heartLenght * 2-1; i++)
        {
            // The lower half has rows of 2n-1 down to 1 coins, for example 5, 4, 3, 2, 1 when n =
            // 3.
            numPerLine[i] = heartLenght * 2-1 - i;
        }
        // Subtracting the negated offset moves the lower half right by step * (n/2) + step/2,
        // which centres it between the apexes (1.125 for n = 3 with step 0.75). It also moves down
        // n rows, so it starts just below the lobes' bases.
        createLineCoins2(numPerLine, startPos - new Vector3(-(posPerOne * (heartLenght / 2) + posPerOne / 2), heartLenght * distanceLine, 0), posPerOne, distanceLine);
    }

    public void checkCreateTrapItem(int maxBg)
    {
        // Only a segment beyond trapIndexCreated is filled, so repeated calls for the same segment
        // add nothing.
        if (maxBg > trapIndexCreated)
        {
            trapIndexCreated = maxBg;
            createRandomItem();
            createRandomTrap();

            // Recycling runs after spawning; the objects just placed carry the new index and are
            // kept.
            checkTrapItemOut();
        }
    }

    private void createRandomTrap()
    {
        // The int overload of Random.Range excludes its upper bound, so 0 to 3 is drawn and a trap
        // appears 3 times in 4.
        if (Random.Range(0, 4)<=2)
        {
            int type = Random.Range(0, trapsPref.Length);
            // Trap x falls between 5 units before and 8 units after the segment start.
            float posX = Random.Range(trapIndexCreated * bgWide - 5f, trapIndexCreated * bgWide + 8f);
            spawnTrap(type, new Vector3(posX, 0, 0));
        }
    }

    private void createRandomItem()
    {
        // Five shapes, 0 to 4: left-aligned rows, centred rows, diamond, triangle and heart.
        int typeIt = Random.Range(0, 5);
        float posX = Random.Range(trapIndexCreated * bgWide - 8f, trapIndexCreated * bgWide + 8f);
        if (typeIt == 0)
        {
            int lines = Random.Range(1, 5);
            int num = Random.Range(3, 10);
            int[] numPerLine = new int[lines];
            // Start y is an int from -3 to 2; line shapes use 1 to 4 rows of 3 to 9 coins, and the
            // other shapes a size of 3 to 6.
            Vector3 pos = new Vector3(posX, Random.Range(-3, 3), 0);
            for (int i = 0; i < lines; i++)
            {
                numPerLine[i] = num;
            }
            createLineCoins(numPerLine, pos, 1, 1);
        }
        else if (typeIt == 1)
        {
            int lines = Random.Range(1, 5);
            int num = Random.Range(3, 10);
            int[] numPerLine = new int[lines];
            Vector3 pos = new Vector3(posX, Random.Range(-3, 3), 0);
            for (int i = 0; i < lines; i++)
            {
                numPerLine[i] = num;
            }
            createLineCoins2(numPerLine, pos, 1.5f, 1.5f);
        }
        if (typeIt == 2)
        {
            int num = Random.Range(3, 7);
            Vector3 pos = new Vector3(posX, Random.Range(-3, 3), 0);
            createSquareCoins(num, pos, 0.75f, 0.75f);
        }
        if (typeIt == 3)
        {
            int num = Random.Range(3, 7);
            Vector3 pos = new Vector3(posX, Random.Range(-3, 3), 0);
            createTriangleCoins(num, pos, 0.75f, 0.75f);
        }
        if (typeIt == 4)
        {
            int num = Random.Range(3, 7);
            Vector3 pos = new Vector3(posX, Random.Range(-3, 3), 0);
            createHeartCoins(num, pos, 0.75f, 0.75f);
        }
    }
    private void checkTrapItemOut()
    {
        // The lists are copied before unSpawn runs, because unSpawn calls back into unSpawnItem or
        // unSpawnTrap and removes from the using lists. With currentBgStt at 5, objects tagged 3
        // or lower are returned.
        List<useItemControll> itToRemove = itemUsing.Where(s => s.backGroundIndex <= currentBgStt - 2).ToList();
        List<trapControll> trapToRemove = trapUsing.Where(s => s.backGroundIndex <= currentBgStt - 2).ToList();
        foreach (useItemControll it in itToRemove)
        {
            it.unSpawn();
        }
        foreach (trapControll it in trapToRemove)
        {
            it.unSpawn();
        }
    }
    public void checkBackground(float stick_x)
    {
        // For x >= 0 the two truncations give x / bgWide rounded to the nearest whole number. At x
        // = 10 they give 1.19 and 0.59, so the result is 1 - 0 = 1; at x = 26 they give 3.08 and
        // 1.54, so it is 3 - 1 = 2. The segment therefore switches halfway across a background.
        float pos = stick_x/(bgWide/2);
        float pos2 = stick_x / bgWide;
        int bgStt = (int)pos - (int)pos2;

        if (bgStt != currentBgStt)
        {
            currentBgStt = bgStt;
            bgShowing(bgStt);
        }
    }

    public void bgShowing(int stt)
    {
        // SingleOrDefault throws if two backgrounds share a number. When stt is missing, the
        // lowest-numbered background is moved to stt * bgWide.
        bgControll outBG = backGroundPool.SingleOrDefault(s=>s.stt == stt);
        if(outBG == null)
        {
            bgControll nextBG = backGroundPool.OrderBy(s => s.stt).First();
            if (nextBG == null)
            {
                createBackround(stt);
            }
            else
            {
                nextBG.setUp(stt, stt* bgWide);
            }
        }
        // The next segment is also kept ready. When it is missing, it is newly approached and gets
        // filled. With backgrounds 0, 1, 2 and stt 2, the one numbered 0 moves to segment 3.
        bgControll inBg = backGroundPool.SingleOrDefault(s=>s.stt == stt + 1);
        if(inBg == null)
        {
            bgControll nextBG = backGroundPool.OrderBy(s => s.stt).First();
            if (nextBG == null)
            {
                createBackround(stt+1);
            }
            else
            {
                nextBG.setUp(stt+1, (stt + 1) * bgWide);
            }
            checkCreateTrapItem(stt + 1);
        }
    }

    public void showExplore(Vector3 pos)
    {
        GameObject ob = null;
        // Explosions are used in rotation: the front one is taken and put at the back, and an
        // empty pool gets a fresh explosion first.
        if (explosionPool.Count > 0)
        {
        ob = explosionPool[0];
        }
        else
        {
            createExplore();
            ob = explosionPool[0];
        }
        explosionPool.RemoveAt(0);
        ob.transform.localScale = Vector3.one * Random.Range(0.8f, 1.3f);
        // Rotate adds to the current angle, so each reuse turns the explosion further by a random
        // amount.
        ob.transform.Rotate(0,0,Random.Range(0, 360));
        explosionPool.Add(ob);
        ob.transform.position = pos;
        ob.SetActive(true);
        SoundControll.playOneShotEffect(4);
        // After half a second every pooled explosion is hidden, not only this one.
        Invoke("hideExplore", 0.5f);
    }
    private void hideExplore()
    {
        foreach (GameObject ob in explosionPool)
        {
            ob.SetActive(false);
        }
    }
}
