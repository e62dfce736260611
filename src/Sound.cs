using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Used to handle sounds in the game.
/// </summary>
public class Sound : MonoBehaviour
{
    // Sound for when an upgrade is bought
    public AudioClip upgradeSuccess;

    // Sound for when an upgrade fails to be bought
    public AudioClip upgradeFail;

    // Sound for when a tutorial step is switched
    public AudioClip tutorialArrow;

    // Sound for when the boost is enabled
    public AudioClip boost;

    // Music for the background
    public AudioSource backgroundAS;

    // A reference to the Music Manager.
    public Music_Manager currentMM;

    // A reference to the UI.Toggle component of the sound tpggle
    public Toggle soundT;

    /// <summary>
    /// Monobehaviour
    /// </summary>
    void Start()
    {
        // In this class, a stored "Mute" value of 1 means sound is on and 0 means it is off. A
        // missing key reads as 0, so on a first run the toggle is switched off and no theme
        // starts.
        if (PlayerPrefs.GetInt("Mute") == 0)
        {
            soundT.isOn = false;
        }
        else
        {
            // With sound on, the music starts right away instead of waiting for the music
            // manager's next Update.
            currentMM.startTheme();
        }
    }

    /// <summary>
    /// If the sound toggle is switched, change int value in player prefs. We cannot use bool since that is not
    /// supported in player prefs.
    /// </summary>
    public void toggleChanged()
    {
        // The toggle being on stores 1, which every play method below treats as "sound enabled".
        if (soundT.isOn)
        {
            PlayerPrefs.SetInt("Mute", 1);
            PlayerPrefs.Save();
            currentMM.startTheme();
        }
        else
        {
            PlayerPrefs.SetInt("Mute", 0);
            PlayerPrefs.Save();
            currentMM.stopTheme();
        }
    }

    /// <summary>
    /// Below methods are called in the digger script. Before playing any sound, check if sound is enabled.
    /// </summary>
    public void muteSound()
    {
        if (PlayerPrefs.GetInt("Mute") == 1)
        {

        }
    }

   /// <summary>
   /// Plays a certain sound if sound is enables.
   /// </summary>
    public void playUpgradeSuccess()
    {
        // Sound effects play only when "Mute" equals 1. They play as one-shots at quarter volume,
        // so overlapping effects do not cut each other off.
        if (PlayerPrefs.GetInt("Mute") == 1)
        {
            GetComponent<AudioSource>().PlayOneShot(upgradeSuccess, 0.25f);
        }
    }

    /// <summary>
    /// Plays a certain sound if sound is enables.
    /// </summary>
    public void playUpgradeFail()
    {
        // Same rule as above: this effect plays only when "Mute" is 1.
        if (PlayerPrefs.GetInt("Mute") == 1)
        {
            GetComponent<AudioSource>().PlayOneShot(upgradeFail, 0.25f);
        }
    }

    /// <summary>
    /// Plays a certain sound if sound is enables.
    /// </summary>
    public void playTutorialArrow()
    {
        // Tutorial arrow sound. It is gated on "Mute" the same way.
        if (PlayerPrefs.GetInt("Mute") == 1)
        {
            GetComponent<AudioSource>().PlayOneShot(tutorialArrow, 0.25f);
        }
    }

	/// <summary>
	/// Plays a certain sound if sound is enables.
	/// </summary>
	public void playBoost()
	{
		// Boost sound. It is gated on "Mute" the same way.
		if (PlayerPrefs.GetInt("Mute") == 1)
		{
			GetComponent<AudioSource>().PlayOneShot(boost, 0.25f);
		}
	}
}
