/*
 * Builds each stage and hands out balls. Start schedules a level-start sound and calls
 * CreateBarrel, which resets the time scale and score texts, spawns the crate layout for
 * LevelManager's loaded level, counts the children named Crate and fills VariableManager.BarrelRB
 * with their rigidbodies. After the front-panel clip's length, DeActivateFrontPanel hides the
 * fader, restarts the countdown, spawns a ball and clears BarrelCloneGenerated, which
 * BallCollision's crate polling reads. CreateBall spawns a ball only while balls remain and tags
 * the last one FinalPlayer.
 */
using System.Collections;
using UnityEngine;

#region [Class Definition] 
/// <summary>
/// Represents the Entity function:
/// Spawn Controller
/// </summary>
[DisallowMultipleComponent]
[RequireComponent(typeof(VariableManager))]
public class SpawnController : MonoBehaviour
{
    #region [Variables]
    public static SpawnController instance;

    public GameObject BallPrefab;

    public GameObject[] BarrelsPrefab;

    [SerializeField]
    private Material FinalBallMaterial;

    [SerializeField]
    private Material NormalBallMaterial;

    [SerializeField]
    private GameObject Fader;
    [SerializeField]
    private AnimationClip FrontPanelClip;

    /// <summary>
    /// Root of the current crate layout; ResetRBArray walks its direct children, so CreateBarrel
    /// must set it first.
    /// </summary>
    [HideInInspector]
    public GameObject BarrelClone;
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
        StartCoroutine(LevelStartSound());
        CreateBarrel();
    }
    #endregion

    #region [Other Methods]

    /// <summary>
    /// Creates the ball.
    /// </summary>
    public void CreateBall()
    {
        if (TheGameController.instance.NumberOfBalls > 0)
        {
            GameObject _clone = Instantiate(BallPrefab);
            // The last remaining ball is tagged FinalPlayer, the tag BallCollision reacts to; with
            // NumberOfBalls at 1 and an extra ball in use it gets the tag but keeps the normal
            // material.
            if (TheGameController.instance.NumberOfBalls == 1)
            {
                _clone.tag = "FinalPlayer";
            }
            VariableManager.instance.CurrentPlayer = _clone;
            VariableManager.instance.Balls.Add(VariableManager.instance.CurrentPlayer);
            if (TheGameController.instance.NumberOfBalls == 1 && !VariableManager.instance.usingExtraBall)
            {
                VariableManager.instance.CurrentPlayer.GetComponent<Renderer>().sharedMaterial
                    = FinalBallMaterial;
            }
            else
            {
                VariableManager.instance.CurrentPlayer.GetComponent<Renderer>().sharedMaterial
                    = NormalBallMaterial;

            }
        }
    }

    /// <summary>
    /// Generates the barrel.
    /// </summary>
    public void CreateBarrel()
    {
        Time.timeScale = 1.0f;
        // The stored best is read from the key Level followed by the level number; a missing key
        // shows 0.
        VariableManager.instance.HighScoreText.GetComponent<TextMesh>().text = "" + PlayerPrefs.GetInt("Level" + LevelManager.instance.LoadedLevelNumber);
        VariableManager.instance.ScoreText.GetComponent<TextMesh>().text = "" + VariableManager.instance.GameplayScore;
        if (VariableManager.instance.CurrentPlayer != null)
        {
            // Any ball left from the previous stage is removed before the new layout appears.
            Destroy(VariableManager.instance.CurrentPlayer.gameObject);
        }
        VariableManager.instance.ExtraBallObject.SetActive(false);
        VariableManager.instance.NewRecord.SetActive(false);

        Fader.SetActive(true);
        StartCoroutine(DeActivateFrontPanel());
        // Level numbers start at 1, so level 1 uses BarrelsPrefab[0]; a number past the array's
        // length throws.
        BarrelClone = Instantiate(BarrelsPrefab[LevelManager.instance.LoadedLevelNumber - 1]);
        for (int i = 0; i < BarrelClone.transform.childCount; i++)
        {
            if (BarrelClone.transform.GetChild(i).name.Contains("Crate"))
            {
                // This adds to whatever NumberOfBarrels already holds; MenuController.PlayGame
                // sets it to zero before play.
                TheGameController.instance.NumberOfBarrels++;
            }
        }
        TheGameController.instance.TotalBarrels = TheGameController.instance.NumberOfBarrels;
        ResetRBArray();
        // Set before the ball exists and cleared once it is spawned, so BallCollision's crate
        // polling stops inside this window.
        VariableManager.instance.BarrelCloneGenerated = true;
        // Up to three remaining balls are shown through LeftBallMaterial[NumberOfBalls], so that
        // array needs indexes 0 to 3; more balls use the extra-ball board instead.
        if (TheGameController.instance.NumberOfBalls <= 3)
        {
            VariableManager.instance.LeftBalls.GetComponent<Renderer>().sharedMaterial = VariableManager.instance.LeftBallMaterial[TheGameController.instance.NumberOfBalls];
        }
    }


    /// <summary>
    /// Resets the array of RBs.
    /// </summary>
    public void ResetRBArray()
    {
        // The array length comes from NumberOfBarrels, so both child scans must agree on which
        // names contain Crate; e.g. children Crate1, Wall and Crate2 give length 2, filled at 0
        // and 1.
        VariableManager.instance.BarrelRB = new Rigidbody[TheGameController.instance.NumberOfBarrels];
        int crateIndex = 0;
        for (int i = 0; i < BarrelClone.transform.childCount; i++)
        {
            if (BarrelClone.transform.GetChild(i).name.Contains("Crate"))
            {
                VariableManager.instance.BarrelRB[crateIndex] = BarrelClone.transform.GetChild(i).GetComponent<Rigidbody>();
                crateIndex++;
            }
        }
    }

    /// <summary>
    /// Destroys the barrel.
    /// </summary>
    /// <param name="Barrel">Barrel.</param>
    public void DestroyBarrel(GameObject Barrel)
    {
        Destroy(Barrel);
    }
    #endregion

    #region [Coroutine]

    /// <summary>
    /// DeActivates the front panel.
    /// </summary>
    /// <returns>The front panel.</returns>
    IEnumerator DeActivateFrontPanel()
    {
        // Waiting for the front panel clip's length keeps the ball and the countdown from starting
        // while the fader is showing.
        yield return new WaitForSeconds(FrontPanelClip.length);
        Fader.SetActive(false);
        // The countdown starts at 700 ticks, and one tick passes at most once per frame. One still
        // running from the previous stage goes on from 700 instead of a second one starting.
        bool countdownRunning = VariableManager.instance.initMS > 0;
        VariableManager.instance.initMS = 700;
        if (!countdownRunning)
        {
            StartCoroutine(WaitToCountMS());
        }
        CreateBall();
        VariableManager.instance.BarrelCloneGenerated = false;
        if (TheGameController.instance.NumberOfBalls > 3)
        {
            VariableManager.instance.ExtraBallObject.SetActive(true);
            // Balls beyond three are shown as a number; e.g. five balls show 2.
            VariableManager.instance.ExtraBallInBoardText.GetComponent<TextMesh>().text = "" + (TheGameController.instance.NumberOfBalls - 3);
        }
        else
        {
            VariableManager.instance.ExtraBallObject.SetActive(false);
        }
    }

    /// <summary>
    /// Waits to count MS.
    /// </summary>
    /// <returns>The to count MS.</returns>
    IEnumerator WaitToCountMS()
    {
        yield return new WaitForSeconds(0.0001f);
        // Paused frames skip the decrement but still reschedule, so the countdown holds until
        // unpause.
        if (!VariableManager.instance.isPaused)
        {
            VariableManager.instance.initMS--;
            // TimePointCount mirrors the remaining ticks after every decrement.
            GamePlayController.instance.TimePointCount = VariableManager.instance.initMS;
        }
        if (VariableManager.instance.initMS > 0)
        {
            StartCoroutine(WaitToCountMS());
        }
    }

    /// <summary>
    /// Plays sound 7 once the front panel clip has finished, on the same delay as
    /// DeActivateFrontPanel.
    /// </summary>
    IEnumerator LevelStartSound()
    {
        yield return new WaitForSeconds(FrontPanelClip.length);
        SoundManager.instance.Sounds[7].Play();
    }
    #endregion
}
#endregion
