using UnityEngine;

public class RotationController : MonoBehaviour
{
    #region [Public Variables]
    public float Speed = -3.0f;
    #endregion
    #region [MonoBehavior Methods]
    /// <summary>
    /// Update is called once per frame
    /// </summary>
    void Update()
    {
        // Speed is degrees per frame, so spin rate follows frame rate.
        transform.Rotate(0, 0, Speed);
    }
    #endregion
}
