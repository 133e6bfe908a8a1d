/*
 * Flies a skydiver. Update reads steering from keyboard axes or from touch tilt plus a d-pad and
 * measures distance to the object tagged FinishPoint; FixedUpdate turns that input into a set
 * velocity and a clamped body tilt. Sideways and forward speed scale with that distance, so
 * steering weakens near the landing. Opening the parachute switches both velocity and tilt to
 * gentler settings after a 2.5 s delay, and jump either hands the exit to ObjectResetter or starts
 * the fall directly.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class SkyDiver : MonoBehaviour {

	public bool MobileControls;

	public float Speed = 20f;
	public float BoostSpeed = 50f;
	public float RotationSpeed = 200f;

	public GameObject[] Parachute;

	public bool boost;

	bool dive;
	bool parachute;

	Rigidbody rb;
	Transform body;

	Animator anim;

	public float distToGround;
	public Transform Ground;

	public double velocity;

	float rotationX;
	float rotationZ;

	float x,y;
	float roll;
	float pitch;

	Vector3 tiltVector = Vector3.zero;

	void Awake () {
		rb = gameObject.GetComponent<Rigidbody> ();
		body = gameObject.GetComponent<Transform> ();
		anim = gameObject.GetComponent<Animator> ();
	}

	void Start() {
		dive = true;
		// An object tagged FinishPoint must exist when the diver starts, or Update cannot measure
		// the distance.
		Ground = GameObject.FindGameObjectWithTag("FinishPoint").GetComponent<Transform>();
	}

	public bool reset;

	void Update () {
		distToGround = Vector3.Distance (Ground.position, transform.position);

        if (MobileControls == false) {
            x = Input.GetAxis("Horizontal");
            y = Input.GetAxis("Vertical");
        }
        else if (MobileControls == true) {
            x = TouchControlsKit.TCKTilt.forwardAxis + TouchControlsKit.TCKInput.GetAxis("dPad", TouchControlsKit.AxisType.X);
            y = TouchControlsKit.TCKTilt.sidewaysAxis + TouchControlsKit.TCKInput.GetAxis("dPad", TouchControlsKit.AxisType.Y);
        }

		roll = x * (Time.deltaTime * RotationSpeed);
		pitch = y * (Time.deltaTime * RotationSpeed);

		// Speed magnitude rounded to a whole number.
		velocity = Math.Round(rb.velocity.magnitude, 0);
    }

	void FixedUpdate() {
		if (dive) {
			Movement (x, y);
		}
		// Tilt only changes while not boosting; while reset is true the accumulated angles are
		// zeroed on every physics step, so the next PlayerRotation starts level.
		if (!boost) {
			PlayerRotation (x, y);
		}
		if (reset) {
			rotationZ = 0;
			rotationX = 0;
		}
	}

	void Dive(float horizontal, float vertical) {
	}

	void PlayerRotation (float horizontal, float vertical) {
		if (parachute == false)
		{
			// Angles accumulate each physics step instead of following the stick: holding full
			// right adds 2 degrees a step and reaches the 60 limit after 30 steps.
			rotationZ += horizontal * 2;
			rotationZ = Mathf.Clamp (rotationZ, -60, 60);
			rotationX -= vertical * 2;
			rotationX = Mathf.Clamp (rotationX, -30f, 40f);

			// Freefall control
			body.localEulerAngles = new Vector3 (-rotationX, body.localEulerAngles.y, rotationZ);
		}
		else {
			// Under the canopy the steps are a quarter as large, the limit is 10 degrees, and both
			// axes are applied with the opposite sign to freefall.
			rotationZ += horizontal * 0.5f;
			rotationZ = Mathf.Clamp (rotationZ, -10, 10);
			rotationX -= vertical * 0.5f;
			rotationX = Mathf.Clamp (rotationX, -10, 10);

			// Parachute control
			body.localEulerAngles = new Vector3 (rotationX, body.localEulerAngles.y, -rotationZ);
		}
	}

	void Movement (float horizontal, float vertical) {
		if (boost == false) {
			anim.SetBool ("Boost", false);

			if (parachute == false) {
				// Velocity is set directly in local space, overriding gravity: at 1000 units from
				// the finish, full right and forward give 50 sideways and 20 forward while falling
				// at 5.
				rb.velocity = transform.TransformDirection (horizontal * distToGround / 20, -5, vertical * distToGround / 50);
			}
			else if (parachute == true) {
				// With the parachute open, pulling back stops forward drift instead of reversing
				// it.
				if (vertical >= 0) {
					rb.velocity = transform.TransformDirection (horizontal * distToGround / 30, -2.5f, vertical * distToGround / 30);
				}
				else {
					rb.velocity = transform.TransformDirection (horizontal * distToGround / 30, -2.5f, 0);
				}
			}
		}
		else if (boost == true) {
			anim.SetBool ("Boost", true);

			if (parachute == false) {
				// Boosting doubles the fall rate and cuts steering; with the canopy open it drops
				// straight down at 5.
				rb.velocity = transform.TransformDirection (horizontal * distToGround / 100, -10, vertical * distToGround / 100);
			}
			else {
				rb.velocity = transform.TransformDirection (0, -5, 0);
			}
		}
	}

	/// <summary>
	/// Applies a one-off turn of -vertical degrees about x and horizontal degrees about z on top of
	/// the rigidbody's current rotation.
	/// </summary>
	void Rotation (float horizontal, float vertical) {
		Quaternion rotateTo = Quaternion.identity;
		rotateTo.eulerAngles = new Vector3 (-vertical, 0, horizontal);
		rb.rotation *= rotateTo;
	}

	public void OpenParachute () {
		anim.SetTrigger ("Para");
		StartCoroutine (Parachute_Open ());
	}

	/// <summary>
	/// The wait covers the opening animation before the canopy objects appear, and Parachute needs
	/// at least three entries. Setting parachute switches Movement and PlayerRotation to their
	/// canopy branches.
	/// </summary>
	IEnumerator Parachute_Open () {
		yield return new WaitForSeconds (2.5f);
			Parachute[0].SetActive (true);
			Parachute[1].SetActive (true);
			Parachute[2].SetActive (true);
		parachute = true;

		GameManager.Instance.Parachute = true;

		GameObject.FindGameObjectWithTag ("MC").GetComponent<GameMenu> ().ParaButtonHide ();

		// Level 5 puts the camera further back and lower than the other levels; heightOffset is 4
		// in every case.
		if(GameManager.Instance.CurrentLevel != 5) {
			GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<RCCCarCamera> ().distance = 7.75f;
			GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<RCCCarCamera> ().height = 10;

		} else {
			GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<RCCCarCamera> ().distance = 10;
			GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<RCCCarCamera> ().height = 5.5f;

		}
		GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<RCCCarCamera> ().heightOffset = 4;
	}

	public void ResetAngles () {
		Debug.Log ("dafaef");
		// Only the transform is levelled; rotationX and rotationZ keep their values, so the next
		// PlayerRotation step reapplies them unless reset is set.
		body.localEulerAngles = new Vector3 (0, body.localEulerAngles.y, 0);
	}

	public void jump () {
		// The helicopter levels (1, 4, 5, 6) hand the jump to ObjectResetter through isjump. Levels
		// 2 and 3 enable the animator and physics here and move the diver 5 units back along world z.
		if (GameManager.Instance.CurrentLevel == 1 || GameManager.Instance.CurrentLevel >= 4) {
			GameManager.Instance.isjump = true;
		} else {
			print ("nh howa");
			anim.enabled = true;
			rb.isKinematic = false;
			transform.position = new Vector3 (transform.position.x, transform.position.y, transform.position.z - 5);
		}
	}
}
