#region [Namespace]
using UnityEngine;
#endregion

#region [Class Definition]
/// <summary>
/// Represents the Entity function:
/// RB controlling
/// </summary>
[DisallowMultipleComponent]
public class RBController : MonoBehaviour
{
    #region [Local Variables]
    private Rigidbody _rb;
    #endregion

    #region [MonoBehavior CallBacks]
    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start()
    {
        // _rb is only set in Start, so calling Freeze or Unfreeze before Start runs throws.
        _rb = GetComponent<Rigidbody>();
    }
    #endregion

    #region [Public Methods]
    /// <summary>
    /// Freezes the RB.
    /// </summary>
    public void FreezeRB()
    {
        // Kinematic bodies ignore forces and gravity, which holds them still while paused.
        _rb.isKinematic = true;
    }

    /// <summary>
    /// Unfreezes the RB.
    /// </summary>
    public void UnfreezeRB()
    {
        _rb.isKinematic = false;
    }
    /// <summary>
    /// Unfreezes the rb constraints.
    /// </summary>
    public void UnfreezeRbConstraints()
    {
        // Clears every position and rotation lock so the body can topple freely.
        _rb.constraints = RigidbodyConstraints.None;
    }
    #endregion
}
#endregion
