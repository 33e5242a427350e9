using UnityEngine;
//cube that is a child of the cubeparent that moves around the parent
public class Cube : MonoBehaviour {
	private float colForce = 200.0f;
	private string enemyTag;
	private float nearestDist;
	private float enemyDist;
	private Transform gravity;
	private Vector3 force;
	private Vector3 nearestHeading;
	private Vector3 cubePos;
	private Vector3 enemyPos;
	private Vector3 enemyHeading;
	private Vector3 enemyDir;
	private CubeInfo enemyScript;
	private CubeInfo info;
	private GameObject nearestEnemy;
	private GameObject[] enemyList;
	private Rigidbody cubeRigid;
	private float moveTorque = 10000.0f;
	private float moveSpeed = 100.0f;
	private bool dead;
	private bool inGravity;

    // Use this for initialization
    //choose the tag for the enemyies based om the cube tag
    void Start () {
		cubeRigid = gameObject.GetComponent<Rigidbody> ();
		info = gameObject.GetComponent<CubeInfo> ();
		// Tags other than Enemy or Friend leave enemyTag unset.
		switch (gameObject.tag) {
		case ("Enemy"):
			enemyTag = "Friend";
			break;
		case ("Friend"):
			enemyTag = "Enemy";
			break;
		}
		FindEnemy (enemyTag);
	}
	
	// Update is called once per frame
	void Update () {
		//check if cube is dead
		if (info.HP <= 0) {
			// The dead flag makes the death effect spawn once, even though HP stays at or below
			// zero.
			if (!dead) {
				Instantiate (Resources.Load ("PlayDeath") as GameObject, gameObject.transform.position, gameObject.transform.rotation);
				dead = true;
			}
		} else {
			FindEnemy (enemyTag);
			//looking for enemy with enemy tags
			if (enemyScript != null) {
				// nearestHeading points from the enemy to this cube, so forces along enemyDir are
				// negated to move toward the enemy.
				enemyDir = nearestHeading.normalized;
				//cross product vector and the enemy direction
				Vector3 perp = Vector3.Cross (new Vector3 (enemyDir.x, 0, enemyDir.z), new Vector3 (enemyDir.x, 1, enemyDir.z));
				//in the world's gravity
				if (inGravity) {
					// Inside a gravity box the cube rolls toward the enemy by torque about the
					// axis across box-up and enemy direction.
					cubeRigid.AddTorque (Vector3.Cross (gravity.transform.up, enemyDir) * Time.deltaTime * (-moveTorque));
				}
				//free floating in space
				else {
					//adding torque based on seperationt from enemy
					cubeRigid.AddTorque (perp * Time.deltaTime * moveTorque);
					//adding force based on change in speed
					cubeRigid.AddForce ((nearestEnemy.gameObject.GetComponent<Rigidbody> ().velocity - gameObject.GetComponent<Rigidbody> ().velocity) * Time.deltaTime * moveSpeed/5);
					cubeRigid.AddForce (enemyDir * Time.deltaTime * (-moveSpeed));
				}
			}
		}
	}
	//if collide with an enemy then apply force backwards in the direciotn of the enemy
	void OnCollisionEnter(Collision col){
		if (col.gameObject.tag == enemyTag) {
			Vector3 dir = col.transform.position - gameObject.transform.position;
			force = dir.normalized * colForce;
			gameObject.GetComponent<Rigidbody> ().AddForce (-force);
			// Each enemy contact costs 20 HP, so a 30 HP cube dies on its second hit.
			info.HP -= 20;
		}
	}
	//locate nearest enemy based on enemy tag
	void FindEnemy(string tag){
		cubePos = gameObject.transform.position;
		enemyList = GameObject.FindGameObjectsWithTag (tag);
		// Compared against squared distances, so only enemies within about 316 units can be
		// chosen.
		nearestDist = 100000;
		enemyScript = null;
		for (int i = 0; i < enemyList.Length; i++) {
			enemyPos = enemyList [i].transform.position;
			enemyHeading = cubePos - enemyPos;
			enemyDist = enemyHeading.sqrMagnitude;
			if (enemyDist < nearestDist) {
				nearestDist = enemyDist;
				nearestHeading = enemyHeading;
				nearestEnemy = enemyList [i];
				enemyScript = nearestEnemy.GetComponent<CubeInfo> ();
			}
		}
	}
	//kill
	void LateUpdate(){
		if (dead) {
			//add some more explosion force for cool effect
			cubeRigid.AddExplosionForce (1000, transform.position, 10);
			// The short delay lets the explosion force apply before the object is removed.
			Destroy (gameObject, 0.1f);
		}
	}
	//check for boxgravity when in the trigger
	void OnTriggerEnter(Collider col){
		if (col.tag == "BoxGravity") {
			inGravity = true;
			gravity = col.transform;
		}
	}
	//if exit then box is no longer in gravity
	void OnTriggerExit(){
		// Any trigger exit clears the gravity state, not only leaving a BoxGravity trigger.
		if (inGravity) {
			inGravity = false;
		}
	}
}
