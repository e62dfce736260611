/*
 * Waits a random 0.1 to 3 seconds after start, then enables the Animator, so seaweed instances
 * start animating at different moments.
 */
using UnityEngine;
using System.Collections;

public class Seaweed_Script : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StartCoroutine (waitForBubble ());
	}

	private IEnumerator waitForBubble() {
		yield return new WaitForSeconds (Random.Range (0.1f, 3f));
		GetComponent<Animator> ().enabled = true;
	}
}
