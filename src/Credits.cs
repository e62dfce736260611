/*
 * Runs the opening sequence. It waits until the start animation exists and plays it, then holds
 * before starting either the tutorial or the game. Policy acceptance is stored in PlayerPrefs
 * under "Policy". acceptPolicy succeeds only after confirm has seen the toggle switched on.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Credits : MonoBehaviour
{
	public Game_Controller currentGC;
	public Save_Load currentSL;
	public Tutorial tutorialObj;
	public Texture2D cursorT;
	public Sound currentSound;
	public Start_Animation currentSA;

	private bool policyAccepted, canConfirm;
	public Animator policyAnimator;
	public GameObject darkenPanel, privacyPolicy;
	public Toggle currentToggle;

	void Start ()
	{
		// -1 is Unity's SleepTimeout.NeverSleep, which keeps the screen from dimming.
		Screen.sleepTimeout = -1;
		if (PlayerPrefs.GetInt ("Policy") == 1)
		{
			policyAccepted = true;
		}
		StartCoroutine (creditsTime ());
	}

	public void confirm ()
	{
		if (currentToggle.isOn)
		{
			canConfirm = true;
		}
		else
		{
			canConfirm = false;
		}
	}

	IEnumerator creditsTime ()
	{
		float i = 0f;
		while (!currentSA.created)
		{
			yield return null;
		}
		currentSA.startAnimation ();
		// Exits only once six seconds have passed, loading has finished and the policy is
		// accepted.
		while (i < 6f || currentSL.isLoading || !policyAccepted)
		{
			i += Time.deltaTime;
			yield return null;
		}
		if (PlayerPrefs.GetInt ("Policy") == 0)
		{
			PlayerPrefs.SetInt ("Policy", 1);
			PlayerPrefs.Save ();
		}
		// Any stored value other than 2 runs the tutorial.
		if (PlayerPrefs.GetInt ("tutorialFirstRun") != 2 )
		{
			Camera.main.transform.position = new Vector3 (-8.7f, 10.5f, -10);
			tutorialObj.setTutorial1 ();
			yield return new WaitForSeconds (0.15f);
		}
		else
		{
			StartCoroutine (currentGC.startGameWithoutTutorial ());
		}
		currentSA.deleteStartAnimation ();
		Destroy (privacyPolicy.gameObject);
		Destroy (darkenPanel.gameObject);
	}

	public void acceptPolicy ()
	{
		if (canConfirm)
		{
			policyAccepted = true;
			darkenPanel.SetActive (false);
			policyAnimator.SetTrigger ("MoveOut");
		}
		else
		{
			currentSound.playUpgradeFail ();
		}
	}

	public void rejectPolicy ()
	{
		Application.Quit ();
	}

	public void movePolicy ()
	{
		if (PlayerPrefs.GetInt ("Policy") == 0)
		{
			darkenPanel.SetActive (true);
			policyAnimator.SetTrigger ("MovePolicy");
		}
	}

	public void openWebpage ()
	{
		Application.OpenURL ("http://studio.example/?page_id=127");
	}
}
