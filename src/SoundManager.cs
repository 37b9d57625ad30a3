/*
 * Holds the game's audio sources and clips and applies the sound and music on/off settings stored
 * through TheGameController. Each frame it mutes or unmutes BGMusic and every source in Sounds
 * from those settings, so a toggle takes effect on the next frame. The two toggle methods flip the
 * stored 0/1 value and show it by choosing material index 0 or 1 for the sound or music button.
 * Start sets the same materials in the main menu and gameplay scenes. A static field exposes the
 * manager instance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[DisallowMultipleComponent]
public class SoundManager : MonoBehaviour
{
    #region [Variables]
    public static SoundManager instance;

    public AudioSource BGMusic;
    public AudioSource[] Sounds;
    public AudioClip[] LevelCompleteClip;
    public AudioClip[] GameOverClip;
    public AudioClip[] BallThrowClip;
    public AudioClip[] WoodHitClip;
    public AudioClip[] CanHitClip;
    public AudioClip[] PauseClip;
    public AudioClip[] InstantiateBarrelClip;

    [SerializeField]
    private GameObject SoundButton;
    [SerializeField]
    private GameObject MusicButton;
    /// <summary>
    /// Both material arrays are indexed by the stored setting, so each needs at least two entries:
    /// index 0 for off and index 1 for on.
    /// </summary>
    [SerializeField]
    private Material[] SoundMaterial;
    [SerializeField]
    private Material[] MusicMaterial;
    #endregion
    #region [MonoBehaviour Callbacks]
    /// <summary>
    /// Awake this instance.
    /// </summary>
    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start()
    {
        // Contains also matches names such as GamePlay_BallBased; in any other scene the button
        // materials are left as they are.
        if (SceneManager.GetActiveScene().name.Equals("MainMenu") || SceneManager.GetActiveScene().name.Contains("GamePlay"))
        {
            SoundButton.GetComponent<Renderer>().sharedMaterial = SoundMaterial[TheGameController.instance.GetSound()];
            MusicButton.GetComponent<Renderer>().sharedMaterial = MusicMaterial[TheGameController.instance.GetMusic()];
        }
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    void Update()
    {
        MusicPreference();
        SoundPreference(Sounds);
    }
    #endregion

    #region [Other Methods]

    /// <summary>
    /// Musics the preference.
    /// </summary>
    private void MusicPreference()
    {
        // Only exactly 1 counts as on; any other stored value mutes the music.
        if (TheGameController.instance.GetMusic() == 1)
        {
            BGMusic.mute = false;
        }
        else
        {
            BGMusic.mute = true;
        }
    }

    /// <summary>
    /// Sounds the preference.
    /// </summary>
    /// <param name="_Sounds">_ sounds.</param>
    private void SoundPreference(AudioSource[] _Sounds)
    {
        if (TheGameController.instance.GetSound() == 1)
        {
            for (int i = 0; i < _Sounds.Length; i++)
            {
                _Sounds[i].mute = false;
            }
        }
        else
        {
            for (int i = 0; i < _Sounds.Length; i++)
            {
                _Sounds[i].mute = true;
            }
        }
    }

    /// <summary>
    /// Changes the sound material.
    /// </summary>
    public void ChangeSoundMaterial()
    {
        Sounds[0].Play();
        // A value other than 0 or 1 is not changed here and is still used as the material index
        // below.
        if (TheGameController.instance.GetSound() == 0)
        {
            TheGameController.instance.SetSound(1);
        }
        else if (TheGameController.instance.GetSound() == 1)
        {
            TheGameController.instance.SetSound(0);
        }
        SoundButton.GetComponent<Renderer>().sharedMaterial = SoundMaterial[TheGameController.instance.GetSound()];
    }

    /// <summary>
    /// Changes the music material.
    /// </summary>
    public void ChangeMusicMaterial()
    {
        Sounds[0].Play();
        if (TheGameController.instance.GetMusic() == 0)
        {
            TheGameController.instance.SetMusic(1);
        }
        else if (TheGameController.instance.GetMusic() == 1)
        {
            TheGameController.instance.SetMusic(0);
        }
        MusicButton.GetComponent<Renderer>().sharedMaterial = MusicMaterial[TheGameController.instance.GetMusic()];
    }
    #endregion
}
