/*
 * Plays a looping, scripted digging demonstration. A coroutine triggers the character's "dig"
 * animation every half second, and on every third dig it hides the next of six blocks, moves the
 * character beside it, raises the dirt text by one and spawns a "+1" label. startTutorial1 records
 * the character's position and starts the loop, and stopTutorial1 restores the scene and clears
 * the flag that the loop checks in every wait and step. After the sixth block and a one-second
 * pause, the loop resets the scene and starts itself again.
 */
using UnityEngine;
using System.Collections;

public class Tutorial1 : MonoBehaviour {

	public GameObject character;
	private Animator characterAnimator;
	/// <summary>
	/// Hidden one per third dig, in order from block1 to block6; reset shows all six again.
	/// </summary>
	public GameObject // arena blocks to hide
		block1,
		block2,
		block3,
		block4,
		block5,
		block6;
	/// <summary>
	/// Captured in startTutorial1 and restored by reset, so start must run before stop for the
	/// character to return to where it was.
	/// </summary>
	private Vector3 startPos;
	public TextMesh dirtCount;
	public GameObject announceObject;
	/// <summary>
	/// Every wait loop and guarded step in moveTutCharacter reads this flag. Clearing it makes the
	/// running coroutine fall through its remaining waits and steps on its next frame and end
	/// without restarting.
	/// </summary>
	private bool tutorial1Active;

	// Use this for initialization
	public void startTutorial1() {
		startPos = character.transform.position;
		tutorial1Active = true;
		dirtCount.text = "0 Dirt";
		// moveTutCharacter calls SetTrigger on this, so it has to be set before the coroutine is
		// started below.
		characterAnimator = character.GetComponent<Animator>();
		StartCoroutine(moveTutCharacter());
	}
	
	public void stopTutorial1() {
		// reset runs before the flag is cleared. The coroutine only resumes on a later frame,
		// where it sees the cleared flag, so it cannot hide blocks again after this reset.
		reset();
		tutorial1Active = false;
	}
	
	/// <summary>
	/// Each step is a 0.5 s wait, summed from Time.deltaTime, followed by a guarded action. Three
	/// digs per block over six blocks give 18 steps (about 9 s), and with the final 1 s pause one
	/// cycle lasts about 10 s.
	/// </summary>
	IEnumerator moveTutCharacter() {
		
		float i = 0;
		while(i < 0.5f && tutorial1Active) {
			i+= Time.deltaTime;
			yield return null;
		}
		i = 0;
		if(tutorial1Active) {
			characterAnimator.SetTrigger("dig");
		}
		while(i < 0.5f && tutorial1Active) {
			i+= Time.deltaTime;
			yield return null;
		}
		i = 0;
		if(tutorial1Active) {
			characterAnimator.SetTrigger("dig");
		}
		while(i < 0.5f && tutorial1Active) {
			i+= Time.deltaTime;
			yield return null;
		}
		i = 0;
		if(tutorial1Active) {
			characterAnimator.SetTrigger("dig");
			block1.GetComponent<Renderer>().enabled = false;
			// Places the character 0.14 units right of the block it just cleared, at the block's
			// height, with z forced to 0 rather than taken from the block.
			character.transform.position = new Vector3(block1.transform.position.x + 0.14f, block1.transform.position.y, 0);
			dirtCount.text = "1 Dirt";
			announce("+1", block1.transform.position, 0.1f);
		}
		while(i < 0.5f && tutorial1Active) {
			i+= Time.deltaTime;
			yield return null;
		}
		i = 0;
		if(tutorial1Active) {
			characterAnimator.SetTrigger("dig");
		}
		while(i < 0.5f && tutorial1Active) {
			i+= Time.deltaTime;
			yield return null;
		}
		i = 0;
		if(tutorial1Active) {
			characterAnimator.SetTrigger("dig");
		}
		while(i < 0.5f && tutorial1Active) {
			i+= Time.deltaTime;
			yield return null;
		}
		i = 0;
		if(tutorial1Active) {
			characterAnimator.SetTrigger("dig");
			block2.GetComponent<Renderer>().enabled = false;
			character.transform.position = new Vector3(block2.transform.position.x + 0.14f, block2.transform.position.y, 0);
			dirtCount.text = "2 Dirt";
			announce("+1", block2.transform.position, 0.1f);
		}
		while(i < 0.5f && tutorial1Active) {
			i+= Time.deltaTime;
			yield return null;
		}
		i = 0;
		if(tutorial1Active) {
			characterAnimator.SetTrigger("dig");
		}
		while(i < 0.5f && tutorial1Active) {
			i+= Time.deltaTime;
			yield return null;
		}
		i = 0;
		if(tutorial1Active) {
			characterAnimator.SetTrigger("dig");
		}
		while(i < 0.5f && tutorial1Active) {
			i+= Time.deltaTime;
			yield return null;
		}
		i = 0;
		if(tutorial1Active) {
			characterAnimator.SetTrigger("dig");
			block3.GetComponent<Renderer>().enabled = false;
			character.transform.position = new Vector3(block3.transform.position.x + 0.14f, block3.transform.position.y, 0);
			dirtCount.text = "3 Dirt";
			announce("+1", block3.transform.position, 0.1f);
		}
		while(i < 0.5f && tutorial1Active) {
			i+= Time.deltaTime;
			yield return null;
		}
		i = 0;
		if(tutorial1Active) {
			characterAnimator.SetTrigger("dig");
		}
		while(i < 0.5f && tutorial1Active) {
			i+= Time.deltaTime;
			yield return null;
		}
		i = 0;
		if(tutorial1Active) {
			characterAnimator.SetTrigger("dig");
		}
		while(i < 0.5f && tutorial1Active) {
			i+= Time.deltaTime;
			yield return null;
		}
		i = 0;
		if(tutorial1Active) {
			characterAnimator.SetTrigger("dig");
			block4.GetComponent<Renderer>().enabled = false;
			character.transform.position = new Vector3(block4.transform.position.x + 0.14f, block4.transform.position.y, 0);
			dirtCount.text = "4 Dirt";
			announce("+1", block4.transform.position, 0.1f);
		}
		while(i < 0.5f && tutorial1Active) {
			i+= Time.deltaTime;
			yield return null;
		}
		i = 0;
		if(tutorial1Active) {
			characterAnimator.SetTrigger("dig");
		}
		while(i < 0.5f && tutorial1Active) {
			i+= Time.deltaTime;
			yield return null;
		}
		i = 0;
		if(tutorial1Active) {
			characterAnimator.SetTrigger("dig");
		}
		while(i < 0.5f && tutorial1Active) {
			i+= Time.deltaTime;
			yield return null;
		}
		i = 0;
		if(tutorial1Active) {
			characterAnimator.SetTrigger("dig");
			block5.GetComponent<Renderer>().enabled = false;
			character.transform.position = new Vector3(block5.transform.position.x + 0.14f, block5.transform.position.y, 0);
			dirtCount.text = "5 Dirt";
			announce("+1", block5.transform.position, 0.1f);
		}
		while(i < 0.5f && tutorial1Active) {
			i+= Time.deltaTime;
			yield return null;
		}
		i = 0;
		if(tutorial1Active) {
			characterAnimator.SetTrigger("dig");
		}
		while(i < 0.5f && tutorial1Active) {
			i+= Time.deltaTime;
			yield return null;
		}
		i = 0;
		if(tutorial1Active) {
			characterAnimator.SetTrigger("dig");
		}
		while(i < 0.5f && tutorial1Active) {
			i+= Time.deltaTime;
			yield return null;
		}
		i = 0;
		if(tutorial1Active) {
			characterAnimator.SetTrigger("dig");
			block6.GetComponent<Renderer>().enabled = false;
			character.transform.position = new Vector3(block6.transform.position.x + 0.14f, block6.transform.position.y, 0);
			dirtCount.text = "6 Dirt";
			announce("+1", block6.transform.position, 0.1f);
		}
		while(i < 1f && tutorial1Active) {
			i+= Time.deltaTime;
			yield return null;
		}
		i = 0;
		if(tutorial1Active) {
			// Starting a fresh coroutine and letting this one end repeats the demo; this instance
			// finishes right after this line.
			reset();
			StartCoroutine(moveTutCharacter());
		}
	}
	
	/// <summary>
	/// Shows all six blocks, puts the character back at startPos and sets the count text to zero;
	/// the animator and any spawned labels are left as they are.
	/// </summary>
	void reset() {
		block1.GetComponent<Renderer>().enabled = true;
		block2.GetComponent<Renderer>().enabled = true;
		block3.GetComponent<Renderer>().enabled = true;
		block4.GetComponent<Renderer>().enabled = true;
		block5.GetComponent<Renderer>().enabled = true;
		block6.GetComponent<Renderer>().enabled = true;
		character.transform.position = startPos;
		dirtCount.text = "0 Dirt";
	}
	
	void announce (string t, Vector3 pos, float wt) {
		// Spawns a copy of announceObject at pos with no rotation and calls startText(wt) on its
		// Announcement component. It then sets the text to t and the colour to white, and enables
		// the renderer, so the object needs Announcement, TextMesh and Renderer components.
		var tempAnnouncement = Instantiate(announceObject, pos, Quaternion.identity);
		tempAnnouncement.GetComponent<Announcement>().startText(wt);
		tempAnnouncement.GetComponent<TextMesh>().text = t;
		tempAnnouncement.GetComponent<TextMesh>().color = Color.white;
		tempAnnouncement.GetComponent<Renderer>().enabled = true;
	}
	
}
