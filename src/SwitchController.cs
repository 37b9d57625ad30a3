/*
 * Acts as a one-time switch. The first collision with an object tagged Player turns it green and
 * flips the enabled state of every listed Animator, ParallaxObject and TransformCrateX, so running
 * ones stop and stopped ones start.
 */
using UnityEngine;

public class SwitchController : MonoBehaviour
{

    #region [SerializeField]
    [SerializeField]
    private Animator[] ObsAnim;
    [SerializeField]
    private GameObject[] Parallax;
    [SerializeField]
    private GameObject[] Transformx;
    [SerializeField]
    private Material GreenSwitch;
    #endregion
    #region [Local Variables]
    private bool isSwitched;
    #endregion
    #region [MonoBehavior Methods]

    /// <summary>
    /// Raises the collision enter event.
    /// </summary>
    /// <param name="target">Target.</param>
    void OnCollisionEnter(Collision target)
    {
        // isSwitched is never reset, so each switch fires only once per instance.
        if (target.gameObject.tag == "Player" && !isSwitched)
        {
            isSwitched = true;
            // Assigning sharedMaterial changes the material this renderer uses without making a
            // per-object copy.
            GetComponent<Renderer>().sharedMaterial = GreenSwitch;
            // Each entry is toggled on its own, so a mix of enabled and disabled entries stays
            // mixed, just inverted.
            for (int i = 0; i < ObsAnim.Length; i++)
            {
                if (!ObsAnim[i].enabled)
                {
                    ObsAnim[i].enabled = true;
                }
                else if (ObsAnim[i].enabled)
                {
                    ObsAnim[i].enabled = false;
                }
            }

            for (int j = 0; j < Parallax.Length; j++)
            {
                // Every Parallax entry must carry a ParallaxObject, and every Transformx entry a
                // TransformCrateX; otherwise GetComponent returns null and the toggle throws.
                if (!Parallax[j].GetComponent<ParallaxObject>().enabled)
                {
                    Parallax[j].GetComponent<ParallaxObject>().enabled = true;
                }
                else
                {
                    Parallax[j].GetComponent<ParallaxObject>().enabled = false;
                }
            }

            for (int k = 0; k < Transformx.Length; k++)
            {
                if (!Transformx[k].GetComponent<TransformCrateX>().enabled)
                {
                    Transformx[k].GetComponent<TransformCrateX>().enabled = true;
                }
                else
                {
                    Transformx[k].GetComponent<TransformCrateX>().enabled = false;
                }
            }
        }
    }
    #endregion
}
