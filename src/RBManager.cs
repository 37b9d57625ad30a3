#region [Namespace]
using System.Collections;
using UnityEngine;
#endregion

#region [Class Definition]
/// <summary>
/// Represents the Entity function:
/// RB management
/// </summary>
[DisallowMultipleComponent]
public class RBManager : MonoBehaviour
{
    #region [Local Variables]
    private RBController _rbc;
    #endregion

    #region [MonoBehavior CallBacks]
    /// <summary>
    /// Awake this instance.
    /// </summary>
    void Awake()
    {
        _rbc = GetComponent<RBController>();
    }

    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start()
    {
        // RBController stays disabled for the first two seconds so the object settles before it
        // can be frozen or unfrozen.
        _rbc.enabled = false;
        StartCoroutine(SetRBOn());
    }
    #endregion

    #region [Coroutines]
    /// <summary>
    /// Sets the RB on.
    /// </summary>
    /// <returns></returns>
    IEnumerator SetRBOn()
    {
        yield return new WaitForSeconds(2.0f);
        _rbc.enabled = true;
        // Physics only starts after the delay; the Rigidbody is expected to begin kinematic.
        GetComponent<Rigidbody>().isKinematic = false;
    }
    #endregion
}
#endregion
