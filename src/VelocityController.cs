using System.Collections;
using UnityEngine;

#region [Class Definition]
/// <summary>
/// Represents the Entity function:
/// Velocity controlling
/// </summary>
public class VelocityController : MonoBehaviour
{
    #region [SerializedFields]
    [SerializeField]
    private AnimationClip ObjClip;
    #endregion
    #region [MonoBehavior CallBacks]
    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start()
    {
        StartCoroutine(ApplyVelocity());
    }
    #endregion

    #region [Coroutines]
    /// <summary>
    /// Apply Velocity
    /// </summary>
    /// <returns>The velocity.</returns>
    IEnumerator ApplyVelocity()
    {
        yield return new WaitForSeconds(ObjClip.length);
        // The push happens once the intro clip has finished, so the object only starts moving
        // after its animation.
        transform.GetComponent<Rigidbody>().velocity = new Vector3(5, 5, 5);
    }
    #endregion
}
#endregion
