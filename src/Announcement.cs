/*
 * Shows a green text popup: startText arms it with a hold time, during which Update grows the
 * text; afterwards it rises, fades and shrinks until it parks off to the side and deactivates
 * itself.
 */
using UnityEngine;

public class Announcement : MonoBehaviour {

	Vector3 startPos;
	float time;
	float wait;
	bool isActive;
	Color32 startColor;
	Color32 endColor;
	TextMesh thisRenderer;
	Vector3 moveDir;
	float moveDistance;
	Vector3 startSize;
	Vector3 endSize;
	Vector3 biggerSize;

	void OnEnable () {
		thisRenderer = GetComponent<TextMesh>();
		startColor = new Color32(74, 229, 0, 225);
		endColor = new Color32(74, 229, 0, 0);
		moveDir = new Vector3 (0.0f, 0.3f, 0.0f);
		startSize = transform.localScale;
		endSize = startSize * 0.75f;
		biggerSize = startSize * 1.25f;
	}
	
	public void startText (float  wt) {
		if (!isActive) {			
			thisRenderer.color = startColor;
			time = 0.0f;
			startPos = transform.position;
			// moveDistance is the absolute y where the rise ends, 0.32 above the starting point.
			moveDistance = startPos.y + 0.32f;
			wait = wt;
			isActive = true;
		} else {
			transform.localScale = startSize;
			startPos = transform.position;
			moveDistance = startPos.y + 0.32f;
			wait = wt;
			time = 0.0f;
			thisRenderer.color = startColor;
			transform.position = startPos;
		}
	}

	void Update () {
		if (isActive) {
			time += Time.deltaTime;

			if (time >= wait) {
				// Each step is capped at Time.deltaTime, so the text rises about one unit per
				// second and finishes in roughly 0.32 s.
				transform.position = Vector3.MoveTowards(transform.position, transform.position + moveDir, Time.deltaTime);
				// Fade and shrink complete 0.5 s after the hold; with wait 1 and time 1.25 the
				// factor is 0.5.
				thisRenderer.color = Color32.Lerp(startColor, endColor, (time-wait) * 2.0f);
				thisRenderer.transform.localScale = Vector3.Lerp(biggerSize, endSize, (time-wait) * 2.0f);

				if (transform.position.y >= moveDistance) {
					transform.position = new Vector3(0.0f, 5.0f, 0.0f);
					transform.localScale = startSize;
					isActive = false;
					time = 0.0f;
					gameObject.SetActive(false);
				}
			} else if (time < wait) {
				thisRenderer.transform.localScale = Vector3.Lerp(startSize, biggerSize, time*12.0f);
			}
		}
	}
}
