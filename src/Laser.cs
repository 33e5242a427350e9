using UnityEngine;

//shoot a laser
public class Laser : MonoBehaviour {

	public Object Particles;
	Player playerScript;
	GameObject player;
	Transform source;
	public bool gravity;
	public Vector3 gDir;
	public float pushForce = 10f;
	bool dead;
	// Use this for initialization
	void Start () {
		//destroy after 2 seconds
		Destroy (gameObject, 2.0f);
		gravity = false;
		gDir = new Vector3 (0, 0, 0);
		player = GameObject.FindGameObjectWithTag ("Friend");
		// Particles spawn from the Emitter child on impact.
		source = gameObject.transform.FindChild ("Emitter");
	}

	//move the laser forward
	void Update () {
		// Moves along negative forward at 100 units per second.
		transform.position += transform.forward * Time.deltaTime * (-100.0f);
	}

	//destroy if hit something for effect
	//inherit gravity
	void OnCollisionEnter(Collision col){
		dead = true;
		// Impact particles take this laser's gravity state so they fall the same way.
		GameObject particle  = (GameObject) Instantiate (Particles, source.position, gameObject.transform.rotation);
		ParticleGravity particleGravity = particle.GetComponent<ParticleGravity> ();
		particleGravity.inTrigger = gravity;
		particleGravity.gravity = gDir;
		if (col.gameObject.tag == "Enemy") {
			//hit for effect
			CubeInfo enemyScript = col.gameObject.GetComponent<CubeInfo>();
			// A laser hit costs 10 HP, so a 30 HP cube takes three.
			enemyScript.HP -= 10;
			Vector3 force = gameObject.transform.forward;
			Rigidbody enemyRigidbody = col.gameObject.GetComponent<Rigidbody>();
			//force for shattering like you shot it
			enemyRigidbody.AddForce(-force.normalized * pushForce);
		}

	}
	/// <summary>
	/// Stay rather than Enter keeps gDir tracking the box's current up.
	/// </summary>
	void OnTriggerStay(Collider col){
		if (col.gameObject.tag == "BoxGravity") {
			gravity = true;
			gDir = col.gameObject.transform.up;
		}
	}
	void OnTriggerExit(){
		gravity = false;
	}

	void LateUpdate()
	{
		if (dead) {
			// Destroyed in LateUpdate so the rest of this frame's handling finishes first.
			Destroy (gameObject);
		}
	}
}
