/*
 * Drives a physics cube from camera-relative input and fires lasers at the camera's aim point.
 * Update applies torque for the movement buttons, plus translational force only while the gravity
 * flag is clear, and a damping force while "Dampen" is held. LateUpdate handles death and
 * shooting; both read HP from the CubeInfo fetched in Start. Each movement method first refreshes
 * the shared forward vector through ForwardVector, and the trigger callbacks set and clear the
 * gravity flag.
 */
using UnityEngine;

public class Player : MonoBehaviour {

	float Drag = 2f;
	float rotForce = 500f;
	float colForce = 2000f;
	float moveForce = 100f;
	/// <summary>
	/// Next Time.time at which a shot is allowed; a shot at time 5.0 sets it to 5.2.
	/// </summary>
	float delay = 0.1f;

	/// <summary>
	/// Bounds in degrees of the random spread applied on each axis of a fired laser.
	/// </summary>
	float min = -2;
	float max = 2;

	/// <summary>
	/// LateUpdate repeats the death branch every frame until Destroy takes effect, so this flag
	/// limits the death effect to one spawn.
	/// </summary>
	bool active = true;

	public RaycastHit hit;
	private float lerp;
	private CubeMovement badScript;
	public Vector3 enemyDir;
	private Rigidbody cubeRigid;
	public Camera Cam;

	private Quaternion laserRot;
	public Vector3 laserHeading;

	void Start(){
		info = gameObject.GetComponent<CubeInfo> ();
		Cam = Camera.main;
		cubeRigid = gameObject.GetComponent<Rigidbody> ();
	}

	private Vector3 forward;
	/// <summary>
	/// True while inside a BoxGravity trigger, which suppresses the movement forces but not the
	/// torque.
	/// </summary>
	private bool gravity;
	private CubeInfo info;
	void Update()
	{
		ForwardMovement ();
		HorizontalMovement ();
		VerticalMovement ();

		if (Input.GetButton ("Dampen")) {
			// The force is -2 times the velocity, so it always opposes the current motion.
			cubeRigid.AddForce (-cubeRigid.velocity * Drag);
		}
	}

	void LateUpdate () {

		if (info.HP<=0) {
			cubeRigid.AddExplosionForce (1000, transform.position, 10);

			Object deathEffect = Resources.Load("PlayDeath", typeof(GameObject));
			if (active) {
				Instantiate (deathEffect, transform.position, transform.rotation);
				active = false;
			}

			Destroy (gameObject, 0.1f);
		}
	
		if (Input.GetButton("Fire1") && delay < Time.time && info.HP>0) {
			// Resetting the distance lets a missed raycast show up below as a distance of 0.
			hit.distance = 0;
			Cursor.visible = false;
			Cursor.lockState = CursorLockMode.Locked;
			delay = 0.2f;
			delay += Time.time;
			AudioSource audio = gameObject.GetComponent<AudioSource>();
			audio.pitch = Random.Range(0.9f,1);
			audio.Play();

			// A layer mask of 1 hits only layer 0, within 1500 units, ignoring triggers.
			Physics.Raycast (Cam.transform.position, Cam.transform.forward, out hit, 1500, 1, QueryTriggerInteraction.Ignore);
			if (hit.distance == 0) {
				laserHeading = -Cam.transform.forward;
			} else {
				// Points from the hit point back to the muzzle; with no hit, the reversed camera
				// forward points the same way relative to the shot.
				laserHeading = (gameObject.transform.position +(Cam.transform.up/2f))-hit.point;
			}
			laserRot = Quaternion.LookRotation(laserHeading.normalized);

			Object laser = Resources.Load ("Laser", typeof(GameObject));
			Quaternion spread = Quaternion.Euler(new Vector3(Random.Range(min, max), Random.Range(min, max), Random.Range(min, max)));
			Instantiate (laser, gameObject.transform.position + (Cam.transform.forward*2)+Cam.transform.up/2f, laserRot*spread);
		}
	}

	void ForwardMovement(){
		if (Input.GetButton ("Vertical") && info.HP>0) {
			ForwardVector ();

			Vector3 rightV = Cam.transform.right;
			float vert = Input.GetAxis ("Vertical"); //1 or -1

			cubeRigid.AddTorque (rightV * vert * rotForce * Time.deltaTime);
			if (gravity == false) {
				cubeRigid.AddForce(forward*vert*Time.deltaTime*moveForce);
			}
		}
	}

	void HorizontalMovement(){
		if (Input.GetButton ("Horizontal") && info.HP>0) {
			ForwardVector ();

			Vector3 forwardV = Cam.transform.forward;
			// Negated so that, with the cross product below, a positive input pushes right: input
			// +1 gives hor -1.
			float hor = Input.GetAxis ("Horizontal") * -1;

			cubeRigid.AddTorque (forwardV * hor * rotForce * Time.deltaTime);
			if (gravity == false) {
				// With forward (0,0,1), Cross(forward, up) is (-1,0,0); times hor -1 it becomes
				// (1,0,0).
				cubeRigid.AddForce(Vector3.Cross(forward,new Vector3(0,1,0))*hor*moveForce*Time.deltaTime);
			}
		}
	}

	void VerticalMovement(){
		if (Input.GetButton ("Jump") && info.HP>0) {
			ForwardVector ();
			float vert = Input.GetAxis ("Jump"); //1 or -1

			if (gravity == false) {
				// With forward (0,0,1), Cross(forward, (1,0,0)) is (0,1,0), so "Jump" pushes
				// upward.
				cubeRigid.AddForce(Vector3.Cross(forward,new Vector3(1,0,0))*vert*moveForce*Time.deltaTime);
			}
		}
	}

	void ForwardVector(){
		forward = Cam.transform.forward;
		forward = forward.normalized;
	}

	void OnCollisionEnter(Collision col){
		if (col.gameObject.tag == "Enemy") {
			enemyDir = gameObject.transform.position - col.transform.position;
		}
	}

	void OnTriggerEnter(Collider col){
		if (col.gameObject.tag == "BoxGravity") {
			gravity = true;
		}
	}

	/// <summary>
	/// Leaving any trigger clears the flag, not only a BoxGravity one.
	/// </summary>
	void OnTriggerExit(){
		if (gravity) {
			gravity = false;
		}
	}
}
