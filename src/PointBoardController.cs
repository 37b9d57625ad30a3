/*
 * Turns clicks on board objects into game actions chosen by the clicked object's name. Each listed
 * name plays sound 0, sets a velocity of (1,1,1) on the object's rigidbody and forwards to
 * GamePlayController or SoundManager. Collider sets the velocity on its parent's rigidbody
 * instead, and an unlisted name only sets the velocity. The object needs a Rigidbody, or its
 * parent does for Collider, because the GetComponent result is used directly.
 */
#region [Namespace]
using UnityEngine;
#endregion

#region [Class Definition]
/// <summary>
/// Represents the Entity function:
/// Button function 
/// </summary>
[DisallowMultipleComponent]
public class PointBoardController : MonoBehaviour
{
    #region [MonoBehaviour CallBacks]
    #region [Mouse Events]
    /// <summary>
    /// Raises the mouse down event.
    /// </summary>
    void OnMouseDown()
    {
        // Matching uses the exact GameObject name, so renaming an object in the scene changes or
        // drops its action without any error.
        switch (gameObject.name)
        {
            case "Pause":
                SoundManager.instance.Sounds[0].Play();
                transform.GetComponent<Rigidbody>().velocity = new Vector3(1, 1, 1);
                GamePlayController.instance.PauseGame();
                break;
            case "Resume":
                SoundManager.instance.Sounds[0].Play();
                transform.GetComponent<Rigidbody>().velocity = new Vector3(1, 1, 1);
                GamePlayController.instance.ResumeGame();
                break;
            // Restart and Retry both call RestartGame, just as Home and Yes both call
            // BackToMainMenu.
            case "Restart":
                SoundManager.instance.Sounds[0].Play();
                transform.GetComponent<Rigidbody>().velocity = new Vector3(1, 1, 1);
                GamePlayController.instance.RestartGame();
                break;
            // Sound and Music flip the stored 0/1 preference in TheGameController and swap the
            // button's material to match.
            case "Sound":
                SoundManager.instance.Sounds[0].Play();
                transform.GetComponent<Rigidbody>().velocity = new Vector3(1, 1, 1);
                SoundManager.instance.ChangeSoundMaterial();
                break;
            case "Music":
                SoundManager.instance.Sounds[0].Play();
                transform.GetComponent<Rigidbody>().velocity = new Vector3(1, 1, 1);
                SoundManager.instance.ChangeMusicMaterial();
                break;
            case "BackFromPause":
                SoundManager.instance.Sounds[0].Play();
                transform.GetComponent<Rigidbody>().velocity = new Vector3(1, 1, 1);
                GamePlayController.instance.BackFromPause();
                break;
            case "Home":
                SoundManager.instance.Sounds[0].Play();
                transform.GetComponent<Rigidbody>().velocity = new Vector3(1, 1, 1);
                GamePlayController.instance.BackToMainMenu();
                break;
            case "Retry":
                SoundManager.instance.Sounds[0].Play();
                transform.GetComponent<Rigidbody>().velocity = new Vector3(1, 1, 1);
                GamePlayController.instance.RestartGame();
                break;
            // Menu calls LoadHome, which is a different method from the BackToMainMenu used by
            // Home and Yes.
            case "Menu":
                SoundManager.instance.Sounds[0].Play();
                transform.GetComponent<Rigidbody>().velocity = new Vector3(1, 1, 1);
                GamePlayController.instance.LoadHome();
                break;
            case "Next":
                SoundManager.instance.Sounds[0].Play();
                transform.GetComponent<Rigidbody>().velocity = new Vector3(1, 1, 1);
                GamePlayController.instance.LoadNextStage();
                break;
            case "Yes":
                SoundManager.instance.Sounds[0].Play();
                transform.GetComponent<Rigidbody>().velocity = new Vector3(1, 1, 1);
                GamePlayController.instance.BackToMainMenu();
                break;
            case "No":
                SoundManager.instance.Sounds[0].Play();
                transform.GetComponent<Rigidbody>().velocity = new Vector3(1, 1, 1);
                GamePlayController.instance.CancelLoadingMenu();
                break;
            case "Collider":
                SoundManager.instance.Sounds[0].Play();
                // This case acts on the parent's rigidbody, so this object must sit under a parent
                // that has one.
                transform.parent.GetComponent<Rigidbody>().velocity = new Vector3(1, 1, 1);
                break;
            // Unlisted names get no sound and no game action, only the velocity.
            default:
                transform.GetComponent<Rigidbody>().velocity = new Vector3(1, 1, 1);
                break;
        }
    }
    #endregion
    #endregion
}
#endregion
