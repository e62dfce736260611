/*
 * Plays a looping digging demonstration with growing rewards. A coroutine triggers the "dig"
 * animation every half second, and every third dig hides the next of five blocks, moves the
 * character beside it and shows a green reward label. Rewards run +2, +3, +5, +10, +100, and the
 * dirt text shows the running totals 2, 5, 10, 20, 120. startTutorial5 records the start position
 * and starts the loop, and stopTutorial5 resets the scene and clears the flag checked by every
 * wait and step.
 */
using UnityEngine;
using System.Collections;

public class Tutorial5 : MonoBehaviour {

	public GameObject character;
	private Animator characterAnimator;
	public GameObject // arena blocks to hide
		block1,
		block2,
		block3,
		block4,
		block5;
	/// <summary>
	/// Captured in startTutorial5 and restored by reset, so stopping before starting would move the
	/// character to the zero vector.
	/// </summary>
	private Vector3 startPos;
	public TextMesh dirtCount;
	public GameObject announceObject;
	private bool tutorial5Active;

	// Use this for initialization
	public void startTutorial5() {
		startPos = character.transform.position;
		tutorial5Active = true;
		dirtCount.text = "0 Dirt";
		characterAnimator = character.GetComponent<Animator>();
		StartCoroutine(moveTutCharacter());
	}
	
	public void stopTutorial5() {
		reset();
		tutorial5Active = false;
	}
	
	/// <summary>
	/// Fifteen dig steps of 0.5 s each plus a final 1 s pause give a cycle of about 8.5 s before
	/// reset and restart.
	/// </summary>
	IEnumerator moveTutCharacter() {
		
		float i = 0;
		// Clearing the flag ends each remaining wait at once, and every action below is guarded by
		// the same flag, so a stopped coroutine exits without touching the scene.
		while(i < 0.5f && tutorial5Active) {
			i+= Time.deltaTime;
			yield return null;
		}
		i = 0;
		if(tutorial5Active) {
			characterAnimator.SetTrigger("dig");
		}
		while(i < 0.5f && tutorial5Active) {
			i+= Time.deltaTime;
			yield return null;
		}
		i = 0;
		if(tutorial5Active) {
			characterAnimator.SetTrigger("dig");
		}
		while(i < 0.5f && tutorial5Active) {
			i+= Time.deltaTime;
			yield return null;
		}
		i = 0;
		if(tutorial5Active) {
			characterAnimator.SetTrigger("dig");
			block1.GetComponent<Renderer>().enabled = false;
			// The character is placed 0.14 units right of the cleared block, at its height, with z
			// forced to 0.
			character.transform.position = new Vector3(block1.transform.position.x + 0.14f, block1.transform.position.y, 0);
			dirtCount.text = "2 Dirt";
			announce("+2", block1.transform.position, 0.1f);
		}
		while(i < 0.5f && tutorial5Active) {
			i+= Time.deltaTime;
			yield return null;
		}
		i = 0;
		if(tutorial5Active) {
			characterAnimator.SetTrigger("dig");
		}
		while(i < 0.5f && tutorial5Active) {
			i+= Time.deltaTime;
			yield return null;
		}
		i = 0;
		if(tutorial5Active) {
			characterAnimator.SetTrigger("dig");
		}
		while(i < 0.5f && tutorial5Active) {
			i+= Time.deltaTime;
			yield return null;
		}
		i = 0;
		if(tutorial5Active) {
			characterAnimator.SetTrigger("dig");
			block2.GetComponent<Renderer>().enabled = false;
			character.transform.position = new Vector3(block2.transform.position.x + 0.14f, block2.transform.position.y, 0);
			// Text and label are written by hand, and each total is the previous total plus the
			// label: 2 + 3 = 5 here.
			dirtCount.text = "5 Dirt";
			announce("+3", block2.transform.position, 0.1f);
		}
		while(i < 0.5f && tutorial5Active) {
			i+= Time.deltaTime;
			yield return null;
		}
		i = 0;
		if(tutorial5Active) {
			characterAnimator.SetTrigger("dig");
		}
		while(i < 0.5f && tutorial5Active) {
			i+= Time.deltaTime;
			yield return null;
		}
		i = 0;
		if(tutorial5Active) {
			characterAnimator.SetTrigger("dig");
		}
		while(i < 0.5f && tutorial5Active) {
			i+= Time.deltaTime;
			yield return null;
		}
		i = 0;
		if(tutorial5Active) {
			characterAnimator.SetTrigger("dig");
			block3.GetComponent<Renderer>().enabled = false;
			character.transform.position = new Vector3(block3.transform.position.x + 0.14f, block3.transform.position.y, 0);
			dirtCount.text = "10 Dirt";
			announce("+5", block3.transform.position, 0.1f);
		}
		while(i < 0.5f && tutorial5Active) {
			i+= Time.deltaTime;
			yield return null;
		}
		i = 0;
		if(tutorial5Active) {
			characterAnimator.SetTrigger("dig");
		}
		while(i < 0.5f && tutorial5Active) {
			i+= Time.deltaTime;
			yield return null;
		}
		i = 0;
		if(tutorial5Active) {
			characterAnimator.SetTrigger("dig");
		}
		while(i < 0.5f && tutorial5Active) {
			i+= Time.deltaTime;
			yield return null;
		}
		i = 0;
		if(tutorial5Active) {
			characterAnimator.SetTrigger("dig");
			block4.GetComponent<Renderer>().enabled = false;
			character.transform.position = new Vector3(block4.transform.position.x + 0.14f, block4.transform.position.y, 0);
			dirtCount.text = "20 Dirt";
			announce("+10", block4.transform.position, 0.1f);
		}
		while(i < 0.5f && tutorial5Active) {
			i+= Time.deltaTime;
			yield return null;
		}
		i = 0;
		if(tutorial5Active) {
			characterAnimator.SetTrigger("dig");
		}
		while(i < 0.5f && tutorial5Active) {
			i+= Time.deltaTime;
			yield return null;
		}
		i = 0;
		if(tutorial5Active) {
			characterAnimator.SetTrigger("dig");
		}
		while(i < 0.5f && tutorial5Active) {
			i+= Time.deltaTime;
			yield return null;
		}
		i = 0;
		if(tutorial5Active) {
			characterAnimator.SetTrigger("dig");
			block5.GetComponent<Renderer>().enabled = false;
			character.transform.position = new Vector3(block5.transform.position.x + 0.14f, block5.transform.position.y, 0);
			// 20 + 100 = 120, the last and largest reward in the cycle.
			dirtCount.text = "120 Dirt";
			announce("+100", block5.transform.position, 0.1f);
		}
		while(i < 1f && tutorial5Active) {
			i+= Time.deltaTime;
			yield return null;
		}
		if(tutorial5Active) {
			reset();
			// A new coroutine repeats the cycle while this one ends right after.
			StartCoroutine(moveTutCharacter());
		}
	}
	
	/// <summary>
	/// Shows all five blocks, returns the character to startPos and zeroes the count text; spawned
	/// labels are left as they are.
	/// </summary>
	void reset() {
		block1.GetComponent<Renderer>().enabled = true;
		block2.GetComponent<Renderer>().enabled = true;
		block3.GetComponent<Renderer>().enabled = true;
		block4.GetComponent<Renderer>().enabled = true;
		block5.GetComponent<Renderer>().enabled = true;
		character.transform.position = startPos;
		dirtCount.text = "0 Dirt";
	}
	
	void announce (string t, Vector3 pos, float wt) {
		// Spawns announceObject at pos and calls startText(wt) on its Announcement component, then
		// sets the text to t and the colour to green and enables its renderer.
		var tempAnnouncement = Instantiate(announceObject, pos, Quaternion.identity);
		tempAnnouncement.GetComponent<Announcement>().startText(wt);
		tempAnnouncement.GetComponent<TextMesh>().text = t;
		tempAnnouncement.GetComponent<TextMesh>().color = Color.green;
		tempAnnouncement.GetComponent<Renderer>().enabled = true;
	}
	
}
