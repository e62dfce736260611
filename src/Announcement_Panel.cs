/*
 * Queues announcement strings and shows them one at a time: whenever nothing is showing, Update
 * starts doAnnounce, which shows the head text for 1.1 s, removes it and then hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class Announcement_Panel : MonoBehaviour {
	
	public Animator announcePanelAnimator;
	bool announcing;
	public Text announceText;
	public List<string> announceQueue = new List<string>();

	public void addAnnouncement(string t) {
		// Only a repeat of the last queued entry is dropped; other duplicates are kept.
		if (announceQueue.Count != 0) {
			if (t != announceQueue[announceQueue.Count-1]) {
				announceQueue.Add(t);
			}
		} else {
			announceQueue.Add(t);
		}
	}	
	
	void Update () {
		if (!announcing) {
			if (announceQueue.Count > 0) {
				announcing = true;	
				StartCoroutine(doAnnounce());
			}
		}
	}
	
	IEnumerator doAnnounce () {
		float i = 0.0f;
		announceText.text = announceQueue[0];
		announcePanelAnimator.SetInteger("Showing",1);
		while (i < 1.1f) {
			i += Time.deltaTime;
			yield return null;
		}
		announceQueue.Remove(announceQueue[0]);
		announcePanelAnimator.SetInteger("Showing",0);
		// The extra 0.1 s lets the panel hide before the next entry appears.
		while (i < 1.2f) {
			i += Time.deltaTime;
			yield return null;
		}
		announcing = false;
	}
}
