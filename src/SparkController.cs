/*
 * Spawns the Spark prefab under the pointer on each left click and destroys each copy after one
 * second. The copy sits 15 world units in front of mainCamera, because a screen point's z is its
 * distance from the camera.
 */
using UnityEngine;

public class SparkController : MonoBehaviour
{
    #region [SerializeField]
    [SerializeField]
    private GameObject Spark;
    [SerializeField]
    private Camera mainCamera;
    #endregion
    #region [MonoBehavior Methods]
    /// <summary>
    /// Update this instance.
    /// </summary>
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Vector3 _pos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 15.0f);
            Vector3 _worldPos = mainCamera.ScreenToWorldPoint(_pos);
            GameObject _spark = Instantiate(Spark, _worldPos, Quaternion.identity);
            Destroy(_spark, 1f);
        }
    }
    #endregion
}
