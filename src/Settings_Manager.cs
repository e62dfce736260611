using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Handles the in-game settings
/// </summary>
public class Settings_Manager : MonoBehaviour
{
    // A reference to the Extras Manager
    public Extras_Manager currentEM;

    // A reference to the UI.Text component of the max blocks label
    public Text currentIFT;

    // A reference to the Game Controller
    public Game_Controller currentGC;

    // A reference to the Announcement Panel
    public Announcement_Panel currentAP;

    // A reference to the input field component
    public InputField currentIPF;

    // The previous value of Mineable Blocks
    private int previousMb;

    // A reference to the UI.Toggle component of the FPS tpggle
    public Toggle currentFPST;

    // The input field for the player to enter their company name
    public InputField companyNameInputField;

    // Monobehaviour
    void Start()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so the FPS toggle stays at its scene
        // default until the player has switched it on once.
        if (PlayerPrefs.GetInt("FPS") == 1)
        {
            currentFPST.isOn = true;
        }
    }

    /// <summary>
    /// Sets the text for the max blocks text field.
    /// </summary>
    /// <param name="b">Max blocks.</param>
    public void setBlocks(int b)
    {
        // Remember the value so that an invalid entry can restore it.
        previousMb = b;

        // Set the current input field text to b (value which is max blocks);
        currentIPF.text = b.ToString("n0");
    }

    /// <summary>
    /// Checks if the text in the setting_Max_Blocks_Text field has been changed, if so, check the number.
    /// If value is below one, leave the max block as what it was before. If value is above 0, set
    /// max blocks to what was entered.
    /// </summary>
    public void textChanged()
    {
        int max;

        // AllowThousands lets the "n0" text written by setBlocks, such as "1,500", parse back.
        // Parsing uses the current culture, which is also the culture "n0" formats with.
        if (!int.TryParse(currentIFT.text, NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out max))
        {
            // Text that does not parse, including an empty field, counts as 0 so that it takes the
            // rejection path below.
            max = 0;
        }

        // Zero, negative and unparseable entries never reach the game controller. The field
        // reverts to the last accepted value.
        if (max < 1)
        {
            currentIPF.text = previousMb.ToString("n0");
            currentAP.addAnnouncement("Value less than 1!");
        }
        else
        {
            // Store the accepted value before passing it on, so that a later invalid entry reverts
            // to this one.
            previousMb = max;
            currentAP.addAnnouncement("Max blocks set at " + max.ToString("n0") + "!");
            currentGC.setMaxBlocks(max);
        }
    }

    /// <summary>
    /// If the FPS toggle is switched, change int value in player prefs. We cannot use bool since that is not
    /// supported in player prefs
    /// </summary>
    public void fpsToggleChanged()
    {
        // PlayerPrefs has no bool type, so the toggle is stored as 1 (on) or 0 (off). Save writes
        // it to disk at once.
        if (currentFPST.isOn)
        {
            PlayerPrefs.SetInt("FPS", 1);
            PlayerPrefs.Save();
        }
        else
        {
            PlayerPrefs.SetInt("FPS", 0);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Sets the company input string.
    /// </summary>
    /// <param name="s">The input string.</param>
    public void setCompanyInputString(string s)
    {
        companyNameInputField.text = s;
    }

    /// <summary>
    /// Set the company name from the player input.
    /// </summary>
    public void setCompanyName()
    {
        currentEM.setCompanyName(companyNameInputField.text);
        currentAP.addAnnouncement("Company name set!");
    }
}
