/*
 * setDot starts a 0.3-second timer, after which the object moves to (0, 5, 0) and deactivates
 * itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Attack_Dot : MonoBehaviour {

	public void setDot()
    {
        StartCoroutine(destoryDot());
    }

    IEnumerator destoryDot()
    {
        yield return new WaitForSeconds(0.3f);
        transform.position = new Vector3(0, 5, 0);
        gameObject.SetActive(false);
    }
}
