#region [Namespace]
using UnityEngine;
#endregion

#region [Class Definition]
/// <summary>
/// Represents the Entity function:
/// TheGameController - controls the entire game
/// </summary>
[DisallowMultipleComponent]
public class TheGameController : MonoBehaviour
{
    #region [Constants]
    /// <summary>
    /// PlayerPrefs keys; renaming any of them drops the saved value on existing installs.
    /// </summary>
    private const string SOUND = "Sound", MUSIC = "Music", EXTRA_BALL = "Extra Ball", UNLOCKED_LEVEL = "Unlocked Level";
    #endregion

    #region [Variables]
    public static TheGameController instance;
    public int NumberOfBarrels, NumberOfBalls, TotalBarrels;
    public string LoadedScene;
    #endregion

    #region [MonoBehavior CallBacks]
    /// <summary>
    /// Awake this instance.
    /// </summary>
    void Awake()
    {
        // The singleton check must run before first-run setup so that a duplicate does not touch
        // prefs before destroying itself.
        MakeSingleton();
        IsTheGameStartedForTheFirstTime();
    }

    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start()
    {
        // Runs only once for the surviving instance, so the ball count is not reset when scenes
        // change.
        NumberOfBalls = 3;
    }
    #endregion

    #region [Other Methods]
    /// <summary>
    /// Makes the singleton.
    /// </summary>
    private void MakeSingleton()
    {
        // A second copy arriving with a reloaded scene destroys itself, keeping the first one
        // alive across loads.
        if (instance != null)
        {
            Destroy(this.gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
    }

    /// <summary>
    /// Determines the game has started for the first time
    /// </summary>
    public void IsTheGameStartedForTheFirstTime()
    {
        if (!PlayerPrefs.HasKey("Game17"))
        {
            // When the "Game17" marker is missing, every saved pref, including scores, is wiped
            // and the defaults are written.
            PlayerPrefs.DeleteAll();
            PlayerPrefs.SetInt(MUSIC, 1);
            PlayerPrefs.SetInt(SOUND, 1);
            PlayerPrefs.SetInt(UNLOCKED_LEVEL, 1);
            PlayerPrefs.SetInt("Game17", 0);
        }
    }

    /// <summary>
    /// Sets the music.
    /// </summary>
    /// <param name="music">Music.</param>
    public void SetMusic(int music)
    {
        PlayerPrefs.SetInt(MUSIC, music);
    }

    /// <summary>
    /// Gets the music.
    /// </summary>
    /// <returns>The music.</returns>
    public int GetMusic()
    {
        // Returns 0 when the key is missing.
        return PlayerPrefs.GetInt(MUSIC);
    }

    /// <summary>
    /// Sets the sound.
    /// </summary>
    /// <param name="sound">Sound.</param>
    public void SetSound(int sound)
    {
        PlayerPrefs.SetInt(SOUND, sound);
    }

    /// <summary>
    /// Gets the sound.
    /// </summary>
    /// <returns>The sound.</returns>
    public int GetSound()
    {
        return PlayerPrefs.GetInt(SOUND);
    }

    /// <summary>
    /// Sets the extra ball.
    /// </summary>
    /// <param name="balls">Balls.</param>
    public void SetExtraBall(int balls)
    {
        PlayerPrefs.SetInt(EXTRA_BALL, balls);
    }

    /// <summary>
    /// Gets the extra ball.
    /// </summary>
    /// <returns>The extra ball.</returns>
    public int GetExtraBall()
    {
        return PlayerPrefs.GetInt(EXTRA_BALL);
    }

    /// <summary>
    /// Sets the unlocked level.
    /// </summary>
    /// <param name="UnlockedLevel">Unlocked level.</param>
    public void SetUnlockedLevel(int UnlockedLevel)
    {
        PlayerPrefs.SetInt(UNLOCKED_LEVEL, UnlockedLevel);
    }
    /// <summary>
    /// Gets the unlocked level.
    /// </summary>
    /// <returns>The unlocked level.</returns>
    public int GetUnlockedLevel()
    {
        return PlayerPrefs.GetInt(UNLOCKED_LEVEL);
    }
    #endregion
}
#endregion
