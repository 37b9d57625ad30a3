/*
 * Drives the main menu by switching between the main, exit-confirmation and more-games panels. It
 * also quits the application, or starts play by resetting the crate count and unloading the menu
 * scene. Escape toggles the exit confirmation, or closes the more-games panel if it is open, and
 * isEscPressed remembers whether the confirmation is showing. Each left click spawns a short-lived
 * spark at the pointer. A static field exposes the menu instance.
 */
#region [Namespaces]
using UnityEngine;
using UnityEngine.SceneManagement;
#endregion

#region [Class Definition]
/// <summary>
/// Represents the Entity function:
/// Menu Controller
/// </summary>
[DisallowMultipleComponent]
public class MenuController : MonoBehaviour
{
    #region [Variables]
    /// <summary>
    /// Assigned in Awake, so it refers to whichever MenuController awoke last.
    /// </summary>
    public static MenuController instance;
    #endregion

    #region [SerializeField]
    [SerializeField]
    private GameObject MainPanel;
    [SerializeField]
    private GameObject ExitPanel;
    [SerializeField]
    private GameObject MoreGamePanel;
    [SerializeField]
    private GameObject Spark;
    [SerializeField]
    private Camera mainCamera;
    #endregion

    #region [Local Variables]
    /// <summary>
    /// True while the exit confirmation is open; CancelExit and HideMoreGame both clear it.
    /// </summary>
    private bool isEscPressed;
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
        isEscPressed = false;
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SoundManager.instance.Sounds[0].Play();
            // The more-games panel takes priority: Escape closes it without touching the exit
            // confirmation.
            if (!MoreGamePanel.activeSelf)
            {
                // The first Escape opens the confirmation and the next one cancels it; Exit sets
                // the same flag, so an Escape after the Exit button also cancels.
                if (!isEscPressed)
                {
                    isEscPressed = true;
                    LoadConfirmation();
                }
                else
                {
                    isEscPressed = false;
                    CancelExit();
                }
            }
            else
            {
                HideMoreGame();
            }

        }

        if (Input.GetMouseButtonDown(0))
        {
            // A screen point's z is its distance from the camera, so the spark appears 15 units in
            // front of mainCamera, under the pointer.
            Vector3 _pos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 15.0f);
            Vector3 _worldPos = mainCamera.ScreenToWorldPoint(_pos);
            GameObject _spark = Instantiate(Spark, _worldPos, Quaternion.identity);
            // Each spark is destroyed after one second.
            Destroy(_spark, 1f);
        }
    }
    #endregion


    #region [Public Methods]

    /// <summary>
    /// Opens the more game.
    /// </summary>
    public void OpenMoreGame()
    {
        MainPanel.SetActiveRecursively(false);
        MoreGamePanel.SetActiveRecursively(true);
    }

    /// <summary>
    /// Exit this instance.
    /// </summary>
    public void Exit()
    {
        SoundManager.instance.Sounds[0].Play();
        isEscPressed = true;
        LoadConfirmation();
    }

    /// <summary>
    /// Loads the confirmation.
    /// </summary>
    public void LoadConfirmation()
    {
        MainPanel.SetActiveRecursively(false);
        ExitPanel.SetActiveRecursively(true);
    }

    /// <summary>
    /// Exits the game.
    /// </summary>
    public void ExitGame()
    {
        SoundManager.instance.Sounds[0].Play();
        Application.Quit();
    }


    /// <summary>
    /// Hides the more game.
    /// </summary>
    public void HideMoreGame()
    {
        SoundManager.instance.Sounds[0].Play();
        isEscPressed = false;
        MainPanel.SetActiveRecursively(true);
        MoreGamePanel.SetActiveRecursively(false);
    }

    /// <summary>
    /// Cancels the exit.
    /// </summary>
    public void CancelExit()
    {
        SoundManager.instance.Sounds[0].Play();
        isEscPressed = false;
        MainPanel.SetActiveRecursively(true);
        ExitPanel.SetActiveRecursively(false);
    }

    /// <summary>
    /// Plays the game.
    /// </summary>
    public void PlayGame()
    {
        SoundManager.instance.Sounds[0].Play();
        // The crate count is zeroed before play because SpawnController.CreateBarrel adds to it
        // rather than assigning it.
        TheGameController.instance.NumberOfBarrels = 0;
        // Only the menu scene is unloaded here; this method starts no scene load.
        SceneManager.UnloadSceneAsync(SceneManager.GetActiveScene().name);
    }

    public void OpenPrivacyPolicy()
    {
        Application.OpenURL("https://privacy-policy.example/pub");
    }
    #endregion
}
#endregion
