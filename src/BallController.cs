/*
 * Lets the player slide a ball sideways with the mouse and throw it by dragging upward and
 * releasing. OnMouseDown sets a screen-height threshold, OnMouseDrag makes the ball follow the
 * pointer's x until the pointer rises past that threshold, and OnMouseUp then calls ThrowBall.
 * ThrowBall pushes the current player's Rigidbody along the drag, updates the remaining-ball
 * display, spawns the next ball and removes this component. The static instance is reassigned in
 * every Awake, so it points at the most recently woken ball.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class BallController : MonoBehaviour {

    public static BallController instance;
    Vector3 touchStart;
    Vector3 touchEnd;
    /// <summary>
    /// Screen y the pointer must pass to start a throw, set on press to 50 pixels above the press
    /// point.
    /// </summary>
    public float InitialMousePosY;
    Vector3 screenPoint;
    Vector3 offset;
    float LastX, BallInitY;
    /// <summary>
    /// Once ThrowStarted is true, press and drag stop moving the ball and only the release matters.
    /// </summary>
    public bool ThrowStarted, isThrown;

    void Awake() {
        instance = this;
    }

    void Start() {
        BallInitY = transform.position.y;
    }

    void OnTriggerEnter(Collider target) {
        // Reaching the BallStop trigger stops the Animator and has the gameplay controller gather
        // pausable objects again.
        if (target.CompareTag("BallStop")) {
            gameObject.GetComponent<Animator>().enabled = false;
            GamePlayController.instance.FindPausableObjects();
        }
    }

    void OnCollisionEnter(Collision target) {
        // Hitting a wall before a throw starts the throw from here instead of from a release.
        if(target.gameObject.CompareTag("Wall") && !isThrown) {
            ThrowBall();
        }
    }

    void OnMouseUp() {
        // Releasing before the drag passed the threshold does nothing.
        if (ThrowStarted) {
            touchEnd = Input.mousePosition;

            ThrowBall();
        }
    }

    void OnMouseDown() {
        if (!ThrowStarted) {
            transform.GetComponent<Animator>().enabled = false;
            // The ball's screen depth is kept so the pointer maps to a world point at the ball's
            // distance.
            screenPoint = Camera.main.WorldToScreenPoint(transform.position);
            offset = gameObject.transform.position -
            Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,
            Input.mousePosition.y, screenPoint.z));
            VariableManager.instance.touched = true;

            // Pressing at screen y 200 sets the threshold to 250.
            InitialMousePosY = Input.mousePosition.y + 50f;
        }
    }

    void OnMouseDrag() {
        if (!ThrowStarted) {
            // Only the pointer's x is used: the world y is reset to the ball's own height, so the
            // ball slides at a fixed height.
            Vector3 mousePos = new Vector3(Input.mousePosition.x, transform.position.y, screenPoint.z);
            Vector3 point = Camera.main.ScreenToWorldPoint(mousePos);
            point.y = transform.position.y;
            transform.position = point;

            // The ball is clamped to x from -3 to 3, so a pointer mapping to 4.2 leaves it at 3.
            if (transform.position.x < -3f) {
                transform.position = new Vector3(-3f, transform.position.y, transform.position.z);
            }

            if (transform.position.x > 3f) {
                transform.position = new Vector3(3f, transform.position.y, transform.position.z);
            }

            // Each drag frame that moves the ball tilts it 4 degrees toward the motion. LastX
            // holds the previous frame's x.
            if (transform.position.x < LastX) {
                transform.Rotate(0f, 0f, 4f);
            } else if (transform.position.x > LastX) {
                transform.Rotate(0f, 0f, -4f);
            }

            LastX = transform.position.x;

            // touchStart is taken when the threshold is crossed, so the throw runs from that point
            // to the release point.
            if (Input.mousePosition.y > InitialMousePosY) {
                VariableManager.instance.FirstBallThrown = true;
                VariableManager.instance.Hand_Obj.SetActive(false);
                ThrowStarted = true;
                VariableManager.instance.touched = true;
                touchStart = Input.mousePosition;
            }
        }
    }

    public void ThrowBall() {
        // Nothing happens unless a press was recorded.
        if (VariableManager.instance.touched) {
            SoundManager.instance.Sounds[9].PlayOneShot(SoundManager.instance.BallThrowClip[Random.Range(0, SoundManager.instance.BallThrowClip.Length)]);
            VariableManager.instance.touched = true;
            // The end point sits 0.12 units deeper than the start, so the throw vector gains a
            // part along the camera's view besides the drag across the screen.
            touchStart.z = Camera.main.nearClipPlane - 0.2f;
            touchEnd.z = Camera.main.nearClipPlane - 0.08f;
            Vector3 posBall = Camera.main.ScreenToWorldPoint(touchStart);
            Vector3 posMouse = Camera.main.ScreenToWorldPoint(touchEnd);
            Vector3 distance = posMouse - posBall;
            VariableManager.instance.CurrentPlayer.GetComponent<Rigidbody>().useGravity = true;
            // VelocityChange ignores mass, so the scaled vector is added directly to the velocity
            // of CurrentPlayer.
            VariableManager.instance.CurrentPlayer.GetComponent<Rigidbody>().AddForce(distance * 1200f, ForceMode.VelocityChange);

            if(VariableManager.instance.CurrentPlayer.tag.Equals("FinalPlayer") && !VariableManager.instance.usingExtraBall) {
                // Run on BallSpeedManager: this component is destroyed below, which would stop it.
                BallSpeedManager.instance.StartCoroutine(BallSpeedManager.instance.WaitForSlowMotion());
            }

            TheGameController.instance.NumberOfBalls--;
            // At three balls or fewer the count picks the material, so 2 left uses
            // LeftBallMaterial[2].
            if (TheGameController.instance.NumberOfBalls <= 3) {
                VariableManager.instance.LeftBalls.GetComponent<Renderer>().sharedMaterial = VariableManager.instance.LeftBallMaterial[TheGameController.instance.NumberOfBalls];
            }

            if (TheGameController.instance.NumberOfBalls > 3) {
                // Above three, the extras are shown: 5 balls displays "2".
                VariableManager.instance.ExtraBallInBoardText.GetComponent<TextMesh>().text = "" + (TheGameController.instance.NumberOfBalls - 3);
            } else {
                VariableManager.instance.ExtraBallObject.SetActive(false);
            }

            if (TheGameController.instance.NumberOfBalls > 0) {
                SpawnController.instance.CreateBall();
            }

            // Only this component is removed; the ball keeps flying but stops reacting to the
            // mouse.
            Destroy(GetComponent<BallController>());
        }
    }
}
