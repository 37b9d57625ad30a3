/*
 * Finds the object tagged Lights at start and deactivates it; with no such object
 * FindGameObjectWithTag returns null and SetActive throws.
 */
using UnityEngine;

public class SetLightToOff : MonoBehaviour
{

    #region [Public Variables]
    public GameObject[] PointLight;
    #endregion
    #region [Local Variables]
    private GameObject Lights;
    #endregion
    // Use this for initialization
    void Start()
    {
        Lights = GameObject.FindGameObjectWithTag("Lights");
        Lights.SetActive(false);
    }
}
