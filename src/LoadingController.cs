/*
 * Shows one of four panels on the loading screen, rotating across launches, and then loads the
 * scene named in TheGameController.LoadedScene. The MoreGame preference stores which panel comes
 * next: a missing key or 1 shows panel1, and 2, 3 and 4 show panel2 to panel4, with 4 wrapping
 * back to 1.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

#region[Class Definition]
/// <summary>
/// Represents the Entity function:
/// Loading Controller
/// </summary>
[DisallowMultipleComponent]
public class LoadingController : MonoBehaviour
{
    #region [Variables]
    public GameObject panel1, panel2, panel3, panel4;
    #endregion

    #region[MonoBehaviour Callbacks]

    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start()
    {
        // On first run panel1 is shown and 2 is stored, so the next load shows panel2.
        if (!PlayerPrefs.HasKey("MoreGame"))
        {
            PlayerPrefs.SetInt("MoreGame", 2);
            panel1.SetActive(true);
        }
        else
        {
            // A stored value outside 1 to 4 matches no branch, so no panel is shown and the value
            // stays unchanged.
            if (PlayerPrefs.GetInt("MoreGame") == 1)
            {
                PlayerPrefs.SetInt("MoreGame", 2);
                panel1.SetActive(true);
            }
            else if (PlayerPrefs.GetInt("MoreGame") == 2)
            {
                PlayerPrefs.SetInt("MoreGame", 3);
                panel2.SetActive(true);
            }
            else if (PlayerPrefs.GetInt("MoreGame") == 3)
            {
                PlayerPrefs.SetInt("MoreGame", 4);
                panel3.SetActive(true);
            }
            else if (PlayerPrefs.GetInt("MoreGame") == 4)
            {
                PlayerPrefs.SetInt("MoreGame", 1);
                panel4.SetActive(true);
            }
        }
        StartCoroutine(Load());
    }
    #endregion

    #region [Public Methods]

    /// <summary>
    /// Load Called
    /// </summary>
    /// <returns></returns>
    IEnumerator Load()
    {
        // Unloading the active scene is started before the load, and only the load operation is
        // awaited.
        SceneManager.UnloadSceneAsync(SceneManager.GetActiveScene().name);
        AsyncOperation async = SceneManager.LoadSceneAsync(TheGameController.instance.LoadedScene);
        yield return async;
    }
    /// <summary>
    /// More Game button click
    /// </summary>
    /// <param name="gameLink"></param>
    public void MoreGameClick(string gameLink)
    {
        Application.OpenURL(gameLink);
    }
    #endregion
}
#endregion
