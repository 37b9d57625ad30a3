/*
 * Scrolls the material's main texture sideways at Speed units per second of game time; at the
 * default -3 the offset is -6 after two seconds.
 */
using UnityEngine;

public class ParallaxObject : MonoBehaviour
{
    #region [Public Variables]
    public float Speed = -3.0f;
    #endregion
    #region [MonoB.Behaviors]

    /// <summary>
    /// Update this instance.
    /// </summary>
    void Update()
    {
        Vector2 _offsetPosition = new Vector2(Time.time * Speed, 0);
        GetComponent<Renderer>().material.mainTextureOffset = _offsetPosition;
    }
    #endregion
}
