/*
 * Each frame it reads the cross-platform joystick's two axes and turns them into forward, backward
 * and lean flags. Paired press and release handlers for touch buttons set and clear the up, down,
 * left and right flags. All of these flags are public fields.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class HeliTouchController : MonoBehaviour
{
    public Rigidbody HelicopterModel;
    private float moveX;
    private float moveY;
    public bool moveup;
    public bool movedown;
    public bool left;
    public bool right;
    public bool forward;
    public bool backward;
    public bool leanleft;
    public bool leanright;
    public GameObject Level1;





	// Use this for initialization
	private void Awake ()
    {
    }
	
	// Update is called once per frame
	private void Update ()
    {
        //Joystick Movement
        moveX = CrossPlatformInputManager.GetAxis("Horizontal");//Joystick controls
        moveY = CrossPlatformInputManager.GetAxis("Vertical");
        // Running this every frame keeps the flags in step with the stick.
        ObjectMovement(moveX, moveY);
    }



    /// <summary>
    /// Flags persist between calls because each branch sets only the flags it touches. For example,
    /// vertical 0.3 with horizontal 0.8 leaves forward and leanright true. Vertical 0 with
    /// horizontal 0.3 changes nothing. Only both axes at exactly zero resets them.
    /// </summary>
    private void ObjectMovement(float horizontal, float vertical)
    {

        //For Forward Movement

        if (vertical > 0.0f && vertical <= 1f)
        {

            if (GameManager.Instance.CurrentLevel == 1)
            {

            }

            forward = true;
            backward = false;
            // Clearing both lean flags here still lets a lean branch below set one again in the
            // same call when the horizontal value is beyond 0.5.
            leanright = false;
            leanleft = false;




        }

        //For Backward Movement

        if (vertical < 0.0f && vertical >= -1f)
        {
            if (GameManager.Instance.CurrentLevel == 1)
            {

            }

            // Unlike forward, backward leaves both lean flags unchanged.
            backward = true;
            forward = false;

        }


        //Leanning Right
        if (horizontal > 0.5f && horizontal <= 1f)
        {

            if (GameManager.Instance.CurrentLevel == 1)
            {

            }

            leanright = true;
            leanleft = false;
        }
        //Loaning Left
        if (horizontal < -0.5f && horizontal >= -1f)
        {
            if (GameManager.Instance.CurrentLevel == 1)
            {

            }

            leanleft = true;
            leanright = false;

        }

        //Joystick Normal Pose

        if (vertical == 0.0f && horizontal == 0.0f)
        {
            // The stick at rest, both axes at zero, clears all four flags.
            forward = false;
            backward = false;
            leanright = false;
            leanleft = false;
        }


    }



    //Touch controls Inputs

    public void UpPressed()
    {
        moveup = true;
        // This removes every position and rotation constraint on the body, and releasing the
        // button does not restore them.
        HelicopterModel.constraints = RigidbodyConstraints.None;

    }

    /// <summary>
    /// Each ...Up handler clears the flag its matching press handler set.
    /// </summary>
    public void UpPressedUp()
    {
        moveup = false;
    }


    public void DownPressed()
    {
        movedown = true;
    }

    public void DownPressedUp()
    {
        movedown = false;
    }

    public void RightPressed()
    {
        right = true;
    }
    public void RightPressedUp()
    {
        right = false;
    }
    public void LeftPressed()
    {
        left = true;
    }
    public void LeftPressedUp()
    {
        left = false;
    }




}
