/*
 * Animates one pooled dirt piece falling 0.9 units at 2 units per second, about 0.45 seconds.
 * While falling it spins by a random whole number of degrees from -3 to 2 each frame. It then
 * parks the piece and deactivates it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Dirt_Drop : MonoBehaviour
{
    bool isActive;

    public void doDrop()
    {
        // An earlier drop still running on this piece is stopped, so a reused piece falls once.
        if (isActive)
        {
            isActive = false;
        }

        StopAllCoroutines();
        StartCoroutine(drop());
    }

    IEnumerator drop()
    {
        Vector3 endPos = transform.position - new Vector3(0, 0.9f, 0);
        float rotateZ = Random.Range(-3, 3);

        isActive = true;
        while (transform.position.y - endPos.y > 0 && isActive)
        {            
            transform.position = Vector3.MoveTowards(transform.position, endPos, Time.deltaTime * 2);
            transform.Rotate(0,0,rotateZ);
            yield return null;
        }

        isActive = false;
        // Same parking spot the dropper's pool uses when it creates pieces.
        transform.position = new Vector3(0, 5, 0);
        this.gameObject.SetActive(false);
    }
}
