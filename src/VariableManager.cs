using System.Collections.Generic;
using UnityEngine;

#region [Class Definition]
/// <summary>
/// Represents the Entity function:
/// VariableManager - Stores all the required variables for gameplay
/// </summary>
[DisallowMultipleComponent]
public class VariableManager : MonoBehaviour
{
    #region [Variables]
    public static VariableManager instance;
    [HideInInspector]
    public int GameplayScore;

    public GameObject ScoreText;
    public GameObject HighScoreText;
    public GameObject ExtraBallInBoardText;
    public GameObject LeftBalls;
    public GameObject NewRecord;
    public GameObject ExtraBallObject;
    [HideInInspector]
    public bool touched;
    [HideInInspector]
    public bool FirstBallThrown;
    [HideInInspector]
    public bool HighScoredOnce;
    [HideInInspector]
    public bool usingExtraBall;
    [HideInInspector]
    public bool BarrelCloneGenerated;
    [HideInInspector]
    public bool IsGameOver;
    [HideInInspector]
    public bool IsStageClear;
    public Material[] LeftBallMaterial;

    public GameObject ExtraBallParticle;
    public GameObject BlastBarrelParticle;
    public GameObject BlastObject;
    public GameObject CylinderParticle;

    public GameObject ExtraBallText;
    public Material ExtraBallMaterial;

    [HideInInspector]
    public bool IsConfirmationOpen;  //Used so that user cannot open confirmation panel twice
    [HideInInspector]
    public GameObject CurrentPlayer;
    #endregion
    #region [Pause And Resume Variables]
    public GameObject Hand_Obj;
    [HideInInspector]
    public bool IsPausePanelOpened;  //Used so that user cannot open pause panel twice
    public GameObject PausePanel;
    //All the scene objects which needs freeze
    public Rigidbody[] BarrelRB;
    public RBController[] PausableObjs_1;
    public AnimationController[] PausableObjs_2;
    //Balls List
    public List<GameObject> Balls;
    public AnimationClip PausePanelClip;
    #endregion

    #region [Others]
    public BallDirection[] Crates;
    public LightManager[] HaloObjs;
    /// <summary>
    /// initMS is a countdown in ticks, set to 700 per level by SpawnController.
    /// </summary>
    public int initMS;
    public bool isPaused;
    public GameObject Lights;
    #endregion
    #region [Disabled_Variables]
    [HideInInspector]
    public bool IsComingSoonOpened;  //Used so that user cannot open coming soon panel twice
    #endregion
    #region [MonoBehavior CallBacks]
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
        isPaused = false;
    }
    #endregion

    /// <summary>
    /// Raises the destroy event.
    /// </summary>
    void OnDestroy()
    {
        // Clearing the reference on destroy means scripts outliving the scene see null instead of
        // a destroyed object.
        instance = null;
    }
}
#endregion
