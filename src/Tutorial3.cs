/*
 * Demonstrates a gnome stealing dirt. After three digs half a second apart, the character clears
 * one block and the count shows 1, then a gnome appears and slides 2.2 units left over about two
 * seconds, after which the count jumps to 6 and the gnome is hidden. The main coroutine waits 2.75
 * s after the dig, resets the block, character, count and gnome, and starts over. stopTutorial3
 * resets and clears the flag that both coroutines check.
 */
using UnityEngine;
using System.Collections;

public class Tutorial3 : MonoBehaviour {

	public GameObject character;
	private Animator characterAnimator;
	public GameObject block1;
	private Vector3 startPos;
	public TextMesh dirtCount;
	public GameObject announceObject;
	public TextMesh info1;
	public GameObject gnome1;
	private Vector3 gnomeStart;
	private bool tutorial3Active;
	
	// Use this for initialization
	public void startTutorial3() {
		startPos = character.transform.position;
		// Saved once so that each pass slides the gnome from the same point and reset can put it
		// back there.
		gnomeStart = gnome1.transform.position;
		tutorial3Active = true;
		dirtCount.text = "0 Dirt";
		characterAnimator = character.GetComponent<Animator>();
		StartCoroutine(moveTutCharacter());
	}
	
	public void stopTutorial3() {
		reset();
		tutorial3Active = false;
	}
	
	IEnumerator moveTutCharacter() {
		
		float i = 0;
		while(i < 0.5f && tutorial3Active) {
			i+= Time.deltaTime;
			yield return null;
		}
		i = 0;
		if(tutorial3Active) {
			characterAnimator.SetTrigger("dig");
		}
		while(i < 0.5f && tutorial3Active) {
			i+= Time.deltaTime;
			yield return null;
		}
		i = 0;
		if(tutorial3Active) {
			characterAnimator.SetTrigger("dig");
		}
		while(i < 0.5f && tutorial3Active) {
			i+= Time.deltaTime;
			yield return null;
		}
		i = 0;
		if(tutorial3Active) {
			// dig and steal
			characterAnimator.SetTrigger("dig");
			block1.GetComponent<Renderer>().enabled = false;
			character.transform.position = new Vector3(block1.transform.position.x + 0.14f, block1.transform.position.y, 0);
			dirtCount.text = "1 Dirt";
			announce("+1", block1.transform.position, 0.1f);
			
			// gnome steal
			StartCoroutine(moveGnome1());
			gnome1.SetActive(true);
		}
		
		i = 0;
		while(i < 2.75f && tutorial3Active) {
			i+= Time.deltaTime;
			yield return null;
		}
		i = 0;
		if(tutorial3Active) {
			reset();
			StartCoroutine(moveTutCharacter());
		}
	}
	
	IEnumerator moveGnome1() {
		float i = 0;
		while(i < 1 && tutorial3Active) {
			// Halving deltaTime makes i reach 1 after about 2 s, which falls inside the 2.75 s the
			// main loop waits before resetting.
			i+= Time.deltaTime/2;
			gnome1.transform.position = Vector3.Lerp(gnomeStart, gnomeStart - new Vector3(2.2f,0,0), i);
			yield return null;
		}
		// These lines run after a stop as well, but reset has already set the count, put the gnome
		// back and hidden it.
		if(tutorial3Active) {
			dirtCount.text = "6 Dirt";
		}
		gnome1.transform.position = gnomeStart;
		gnome1.SetActive(false);
	}
	
	void reset() {
		block1.GetComponent<Renderer>().enabled = true;
		character.transform.position = startPos;
		dirtCount.text = "0 Dirt";
		gnome1.transform.position = gnomeStart;
		gnome1.SetActive(false);
	}
	
	void announce (string t, Vector3 pos, float wt) {
		var tempAnnouncement = Instantiate(announceObject, pos, Quaternion.identity);
		tempAnnouncement.GetComponent<Announcement>().startText(wt);
		tempAnnouncement.GetComponent<TextMesh>().text = t;
		tempAnnouncement.GetComponent<TextMesh>().color = Color.white;
		tempAnnouncement.GetComponent<Renderer>().enabled = true;
	}
	
}
