using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Owns a pool of 40 dirt pieces, reuses them in turn, and retints all of them when the theme
/// changes.
/// </summary>
public class Dirt_Dropper : MonoBehaviour
{
    bool canDrop = true; // Indicates if this dropper can spawn a new dirt

    public GameObject dirt; // Dirt to drop
    List<GameObject> dirtPool = new List<GameObject>(); // to store the dirt
    int dirtPoolCount; // The current position in the dirt pool

    public Sprite moonDirt; // To change the Dirt pool sprite to moon sprites whenever user switch to Moon dimension
    public Sprite underwaterDirt; // To change the Dirt pool sprite to Underwater sprites whenever user switch to Underwater dimension.
    public Sprite sunDirt;

    // Start is called before the first frame update
    void Start()
    {
        createDirtPool();
    }

    public void setDropperToMoon()
    {
        StartCoroutine(waitForDirtPoolMoon());
    }

    IEnumerator waitForDirtPoolMoon()
    {
        // Theme changes can arrive before Start has built the pool. This waits until all 40 pieces
        // exist so every piece gets the new sprite.
        while (dirtPool.Count != 40)
        {
            yield return null;
        }

        for (int i = 0; i < dirtPool.Count; i++)
        {
            dirtPool[i].GetComponent<SpriteRenderer>().sprite = moonDirt;
        }
    }

    public void setDropperToUnderwater()
    {
        StartCoroutine(waitForDirtPoolUnderwater());
    }

    IEnumerator waitForDirtPoolUnderwater()
    {
        while (dirtPool.Count != 40)
        {
            yield return null;
        }

        for (int i = 0; i < dirtPool.Count; i++)
        {
            dirtPool[i].GetComponent<SpriteRenderer>().sprite = underwaterDirt;
        }
    }

    public void setDropperToDimension()
    {
        StartCoroutine(waitForDirtPoolDimension());
    }

    IEnumerator waitForDirtPoolDimension()
    {
        while (dirtPool.Count != 40)
        {
            yield return null;
        }

        for (int i = 0; i < dirtPool.Count; i++)
        {
            // The dimension theme assigns underwaterDirt here; there is no separate dimension dirt
            // sprite field.
            dirtPool[i].GetComponent<SpriteRenderer>().sprite = underwaterDirt;
        }
    }

    public void setDropperToSun()
    {
        StartCoroutine(waitForDirtPoolSun());
    }

    IEnumerator waitForDirtPoolSun()
    {
        while (dirtPool.Count != 40)
        {
            yield return null;
        }

        for (int i = 0; i < dirtPool.Count; i++)
        {
            dirtPool[i].GetComponent<SpriteRenderer>().sprite = sunDirt;
        }
    }
    #region Dirt Pool
    private void createDirtPool()
    {
        GameObject temp = null;
        // Every pooled piece starts at (0, 5, 0) and inactive, the same parked spot Dirt_Drop
        // returns pieces to.
        Vector3 tempPos = new Vector3(0, 5, 0);
        for (int i = 0; i < 40; i++)
        {
            temp = Instantiate(dirt, tempPos, Quaternion.identity);
            temp.SetActive(false);
            dirtPool.Add(temp);
        }
    }
    #endregion

    public void drop()
    {
        if (canDrop) // Backup check to make sure dropper cant be activated before it drops a dirt.
        {
            spawnDirt(); // Activate a new dirt
            canDrop = false; // Dirt dropped so can't drop until cool down.
            // One drop, then a 0.1 s lockout.
            StartCoroutine(dirtCD());
        }
    }

    /// <summary>
    /// Method used when certain dirt dropper need to release dirts at same time.
    /// </summary>
    public void dropLots()
    {
        // The burst ignores canDrop and the cooldown.
        StartCoroutine(dropLoadsMethod());
    }    

    #region Spawn Dirt
    /// <summary>
    /// Get the current dirt in the dirt pool list. Set the position to be the current droppers position.
    /// Set its script active.
    /// Set the current dirt active and increment the dirtPoolCount.
    /// If the count is greater than poolCount, reset it to 0.
    /// </summary>
    private void spawnDirt()
    {
        GameObject currentDirt = null;
        currentDirt = dirtPool[dirtPoolCount];
        currentDirt.SetActive(true);
        currentDirt.transform.position = this.transform.position;
        currentDirt.GetComponent<Dirt_Drop>().doDrop();
        // The index wraps after 39. Past 40 live pieces, the oldest falling one is taken over and
        // its fall restarts from the dropper.
        if ((dirtPoolCount + 1) > 39)
        {
            dirtPoolCount = 0; // Don't need it for now because no dropper releases more than 40 dirts, but if boost is implemented this might change.            
        }
        else
        {
            dirtPoolCount++;
        }
    }
    #endregion

    /// <summary>
    /// Spawns 20 pieces 0.02 s apart, about 0.38 s in total, which is half the pool.
    /// </summary>
    IEnumerator dropLoadsMethod()
    {
        spawnDirt();
        yield return new WaitForSeconds(0.02f);
        spawnDirt();
        yield return new WaitForSeconds(0.02f);
        spawnDirt();
        yield return new WaitForSeconds(0.02f);
        spawnDirt();
        yield return new WaitForSeconds(0.02f);
        spawnDirt();
        yield return new WaitForSeconds(0.02f);
        spawnDirt();
        yield return new WaitForSeconds(0.02f);        
        spawnDirt();
        yield return new WaitForSeconds(0.02f);
        spawnDirt();
        yield return new WaitForSeconds(0.02f);
        spawnDirt();
        yield return new WaitForSeconds(0.02f);
        spawnDirt();
        yield return new WaitForSeconds(0.02f);
        spawnDirt();
        yield return new WaitForSeconds(0.02f);
        spawnDirt();
        yield return new WaitForSeconds(0.02f);
        spawnDirt();
        yield return new WaitForSeconds(0.02f);
        spawnDirt();
        yield return new WaitForSeconds(0.02f);
        spawnDirt();
        yield return new WaitForSeconds(0.02f);
        spawnDirt();
        yield return new WaitForSeconds(0.02f);
        spawnDirt();
        yield return new WaitForSeconds(0.02f);
        spawnDirt();
        yield return new WaitForSeconds(0.02f);
        spawnDirt();
        yield return new WaitForSeconds(0.02f);
        spawnDirt();
    }

    /// <summary>
    /// To give the dirt droppering a cooldown between drops.
    /// </summary>
    /// <returns></returns>
    IEnumerator dirtCD()
    {
        yield return new WaitForSeconds(0.1f);
        canDrop = true;
    }
}
