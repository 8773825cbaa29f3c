/*
 * Drives the player from the keyboard. Each frame it pushes the run, walk and move-back flags into
 * the Animator, sets or clears the turn triggers, turns the camera with the arrow keys and handles
 * Escape. The static Animator, player object, hashes and hit and trip flags are shared with the
 * collision scripts, which raise the flags; Update plays the matching sounds and clears them.
 * While the pause menu is shown, all input is skipped.
 */
using UnityEngine;

public class AJControl : MonoBehaviour {

    /// <summary>
    /// Assigned in Start, so the collision scripts that use this static field depend on Start
    /// having run first.
    /// </summary>
    public static Animator Anim;
    public static GameObject player;
    int turnRightHash = Animator.StringToHash("TurnRight");
    int turnLeftHash = Animator.StringToHash("TurnLeft");

    public static int hitHash = Animator.StringToHash("Hit");
    public static int tripHash = Animator.StringToHash("Trip");

    public Canvas pauseMenu;

    public Camera cam;

    /// <summary>
    /// Raised by the collision scripts and cleared here after the sounds play; they are static so
    /// any script can set them.
    /// </summary>
    public static bool hit = false;
    public static bool trip = false;

    public static bool run = false;
    public static bool walk = false;
    public static bool moveBack = false;

    public AudioSource effects;
    public AudioClip ouch;
    public AudioClip tripsound;
   
    // Use this for initialization
    void Start () {
        Anim = GetComponent<Animator>();
        player = GameObject.FindGameObjectWithTag("AJColider");
        pauseMenu.enabled = false;
    }
	
	// Update is called once per frame
	void Update () {

        // These are pushed every frame, even while paused, so the Animator keeps whatever values
        // the input block last wrote.
        Anim.SetBool("Run", run);
        Anim.SetBool("Walk", walk);
        Anim.SetBool("MoveBack", moveBack);

        if (!pauseMenu.enabled)
        {

            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (!pauseMenu.enabled)
                {
                    pauseMenu.enabled = true;
                }
                else
                {
                    pauseMenu.enabled = false;
                }
            }

            if (AJControl.trip)
            {
                effects.PlayOneShot(ouch);
                effects.PlayOneShot(tripsound);
                AJControl.trip = false;
            }


            // The flag stays set, and is rechecked every frame, until layer 0 reaches the
            // hitEffect state; only then does the ouch sound play, with the trip sound following
            // 0.4 seconds later through playSound.
            if (AJControl.hit)
            {
                if (Anim.GetCurrentAnimatorStateInfo(0).IsName("hitEffect"))
                {
                    effects.PlayOneShot(ouch);
                    Invoke("playSound", .4f);
                    AJControl.hit = false;
                }

            }

            if (Input.GetKey(KeyCode.LeftArrow))
            {
                // The angle is in degrees scaled by frame time, so the camera turns 20 degrees per
                // second: at 60 frames per second that is about 0.33 degrees a frame.
                cam.transform.Rotate(Vector3.down, 20f * Time.deltaTime);
            }

            if (Input.GetKey(KeyCode.RightArrow))
            {
                cam.transform.Rotate(Vector3.up, 20f * Time.deltaTime);
            }

            if (Input.GetKey(KeyCode.UpArrow))
            {
                cam.transform.Rotate(Vector3.left, 20f * Time.deltaTime);
            }

            if (Input.GetKey(KeyCode.DownArrow))
            {
                cam.transform.Rotate(Vector3.right, 20f * Time.deltaTime);
            }

            if (Input.GetKey(KeyCode.LeftShift))
            {
                run = true;
            }
            else
            {
                run = false;
            }


            if (Input.GetKey(KeyCode.D))
            {
                Anim.SetTrigger(turnRightHash);
            }
            else
            {
                // Resetting while the key is up keeps a pending trigger from firing a turn after
                // release.
                Anim.ResetTrigger(turnRightHash);
            }

            if (Input.GetKey(KeyCode.A))
            {
                Anim.SetTrigger(turnLeftHash);
            }
            else
            {
                Anim.ResetTrigger(turnLeftHash);
            }

            if (Input.GetKey(KeyCode.W))
            {
                walk = true;
            }
            else
            {
                walk = false;
            }

            if (Input.GetKey(KeyCode.S))
            {
                moveBack = true;
            }
            else
            {
                moveBack = false;
            }

        }

    }

    public void noPress()
    {
        pauseMenu.enabled = false;
    }

    public void yesPress()
    {
        Application.Quit();
    }

    private void playSound()
    {
        effects.PlayOneShot(tripsound);
    }
       
}
