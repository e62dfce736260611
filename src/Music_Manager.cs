using UnityEngine;

/// <summary>
/// Handles the in-game music.
/// </summary>
public class Music_Manager : MonoBehaviour
{
    // The current audio source on the music manager
    public AudioSource currentA;

    // A reference to the Sound manager.
    public Sound soundManager;

    // AudioClip components for the below methods to play when called
    public AudioClip background1;
    public AudioClip background2;
    public AudioClip background3;

    /// <summary>
    /// Starts the theme if it is not playing. If statement to ensure that no theme music
    /// overlaps.
    /// </summary>
    public void startTheme()
    {
        // Skipping when a clip is already playing keeps themes from restarting or overlapping.
        if (!currentA.isPlaying)
        {
            // Choose a random background each time the music manager is called.
            int query = Random.Range(0, 3);

            // Random.Range with int arguments excludes the upper bound, so query is always 0, 1 or
            // 2.
            switch (query)
            {
                case (0):

                    currentA.clip = background1;
                    currentA.Play();
                    break;

                case (1):

                    currentA.clip = background2;
                    currentA.Play();
                    break;

                case (2):

                    currentA.clip = background3;
                    currentA.Play();
                    break;
            }

            currentA.Play();
        }
    }

   /// <summary>
   /// Stop the background music if it is playing
   /// </summary>
    public void stopTheme()
    {
        if (currentA.isPlaying)
        {
            currentA.Stop();
        }
    }

    /// <summary>
    /// Monobehaviour
    /// </summary>
    void Update()
    {
        // Reads the setting every frame. While "Mute" is 1, a new random track is chosen whenever
        // the current one ends, so the music never falls silent. Any other value stops the music.
        if (PlayerPrefs.GetInt("Mute") == 1)
        {
            if (!currentA.isPlaying)
            {
                // The upper bound is exclusive, so this picks one of the three clips.
                int query = Random.Range(0, 3);

                switch (query)
                {
                    case (0):

                        currentA.clip = background1;
                        currentA.Play();
                        break;

                    case (1):

                        currentA.clip = background2;
                        currentA.Play();
                        break;

                    case (2):

                        currentA.clip = background3;
                        currentA.Play();
                        break;
                }
            }
        }
        else
        {
            // If music is playing, stop.
            if (currentA.isPlaying)
            {
                // This runs every frame, so the music also stops if "Mute" is changed anywhere
                // else, not only through the toggle.
                currentA.Stop();
            }
        }
    }
}
