/*
 * Enemy laser bolt that flies along its negative forward and lives at most 2 seconds. While it is
 * inside a BoxGravity trigger it records that gravity direction. On any collision it spawns its
 * particle prefab at the Emitter child, hands over the recorded gravity, and damages and pushes a
 * Friend; the bolt is then destroyed in LateUpdate.
 */
using UnityEngine;

public class RedLaser : MonoBehaviour {

	private Player playerScript;
	private GameObject player;
	Transform source;
	public Object Particles;
	private bool dead;

	public bool gravity;
	public Vector3 gDir;
	public float pushForce=10;

	// Use this for initialization
	void Start () {
		Destroy (gameObject, 2);
		gravity = false;
		gDir = new Vector3 (0, 0, 0);
		player = GameObject.FindGameObjectWithTag ("Friend");
		source = gameObject.transform.FindChild ("Emitter");
	
	}
	
	// Update is called once per frame
	void Update () {
		// Shooters aim the forward axis back toward themselves, so moving along -forward at 100
		// units per second carries the bolt to the target.
		transform.position += transform.forward * Time.deltaTime * -100;
	}

	void OnCollisionEnter (Collision col){
		// Destruction waits until LateUpdate, so the rest of this handler still runs.
		dead = true;

		GameObject particle = Instantiate (Particles,source.position,gameObject.transform.rotation) as GameObject;
		ParticleGravity particleGravity = particle.GetComponent<ParticleGravity> ();
		particleGravity.inTrigger = gravity;
		particleGravity.gravity = gDir;

		if (col.gameObject.tag == "Friend") {		
			CubeInfo friendScript = col.gameObject.GetComponent<CubeInfo>();
			friendScript.HP -= 10;

			Vector3 force = gameObject.transform.forward;
			Rigidbody friendRigidbody = col.gameObject.GetComponent<Rigidbody>();
			// Pushes along the bolt's direction of travel by 10 units of force.
			friendRigidbody.AddForce (-force.normalized * pushForce);
		}
	}

	void OnTriggerStay(Collider col){
		if (col.gameObject.tag == "BoxGravity") {
			gravity = true;
			gDir = col.gameObject.transform.up;
		}
	}

	void OnTriggerExit(){
		gravity = false;
	}

	void LateUpdate(){
		if (dead) {
			Destroy (gameObject);
		}
	}
}
