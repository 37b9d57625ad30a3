/*
 * Slides the object 0.1 units along local -X every frame and moves it back to StartPoint when it
 * touches a trigger named EndPoint, so it loops.
 */
using UnityEngine;

public class TransformCrateX : MonoBehaviour
{
    #region [Public Variables]
    public Transform StartPoint;
    #endregion
    #region [MonoBehavior Methods]
    /// <summary>
    /// Update this instance.
    /// </summary>
    void Update()
    {
        transform.Translate(-0.1f, 0, 0);
    }

    void OnTriggerEnter(Collider target)
    {
        if (target.name.Equals("EndPoint"))
        {
            transform.position = StartPoint.position;
        }
    }
    #endregion
}
