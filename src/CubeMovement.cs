/*
 * Steers a rigidbody toward the nearest object tagged "Friend" and, once HP drops to zero, spawns
 * a "PlayDeath" object and destroys itself. Update calls findEnemy, which stores the nearest
 * target's heading in fields, then turns that heading into torque or force depending on whether a
 * "BoxGravity" trigger was entered. Death is flagged in Update and acted on in LateUpdate.
 */
using UnityEngine;

public class CubeMovement : MonoBehaviour {

	private float nearestDist;
	private float enemyDist;
	private float moveTorque = 10000.0f;
	private float moveSpeed = 100.0f;
	public Vector3 enemyDir;
	public float HP = 30.0f;
	private bool dead;
	private bool inGravity;
	private string enemyTag = "Friend";
	private Vector3 nearestHeading;
	private Vector3 cubePos;
	private Vector3 enemyPos;
	private Vector3 enemyHeading;
	private GameObject nearestEnemy;
	private GameObject[] enemyList;
	private Rigidbody cubeRigid;
	private Player enemyScript;
	private Transform gravity;

	//finds the nearest enemy based on tag
    void findEnemy(string enemyTag)
    {
        cubePos = gameObject.transform.position;
        enemyList = GameObject.FindGameObjectsWithTag(enemyTag);
        // Compares squared distances, so targets beyond about 316 units (the square root of
        // 100000) are never picked and nearestEnemy stays null.
        nearestDist = 100000;
        nearestEnemy = null;

        for (int i = 0; i < enemyList.Length; i++)
        {
            enemyPos = enemyList[i].transform.position;
            // Points from the enemy to this cube, which is why the forces below use negative
            // multipliers to move toward it.
            enemyHeading = cubePos - enemyPos;
            enemyDist = enemyHeading.sqrMagnitude;

            if (enemyDist < nearestDist) { 
                nearestDist = enemyDist;
                nearestHeading = enemyHeading;
                nearestEnemy = enemyList[i];
            }
        }
    }

	//start function
	// Use this for initialization
	void Start () {
		nearestDist = 1000;
		// This is the only place enemyScript is set, so Update chases only if a Friend with a
		// Player component existed at start.
		enemyScript = GameObject.FindGameObjectWithTag ("Friend").GetComponent<Player> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (HP <= 0) {
			if (!dead) {
				Instantiate(Resources.Load("PlayDeath") as GameObject, gameObject.transform.position, gameObject.transform.rotation);
				dead = true;
			}
		} else if (enemyScript != null) {
			findEnemy (enemyTag);
			if (nearestEnemy == null) {
				return;
			}
            //normalizes value as a cahce for use later
			enemyDir = nearestHeading.normalized;
			cubeRigid = gameObject.GetComponent<Rigidbody> ();
			//cross product for the box in the direcitno of the enemy
			Vector3 perp = Vector3.Cross (new Vector3(enemyDir.x, 0, enemyDir.z), new Vector3 (enemyDir.x, 1, enemyDir.z));
			//inside the worlds gravity
			if (inGravity) {
				cubeRigid.AddTorque (Vector3.Cross (gravity.transform.up, enemyDir) * Time.deltaTime * (-moveTorque));
			}
			//floating in space
			else {
				cubeRigid.AddTorque (perp * Time.deltaTime * moveTorque);
				// Scaled by moveSpeed/5, so 20, this nudges the cube toward matching the target's
				// velocity.
				cubeRigid.AddForce ((nearestEnemy.gameObject.GetComponent<Rigidbody> ().velocity - gameObject.GetComponent<Rigidbody> ().velocity) * Time.deltaTime * moveSpeed/5);
				cubeRigid.AddForce (enemyDir * Time.deltaTime * (-moveSpeed));
			}

		}

	}

	void LateUpdate(){
		if (dead) {
			// Runs every frame after death until the delayed Destroy takes effect.
			cubeRigid.AddExplosionForce (1000, transform.position, 10);
			Destroy (gameObject, 0.1f);
		}
	}

	
	void OnTriggerEnter(Collider col){
		if (col.tag == "BoxGravity") {
			inGravity = true;
			gravity = col.transform;
		}
	}

	/// <summary>
	/// Leaving any trigger clears inGravity.
	/// </summary>
	void OnTriggerExit(){
		if (inGravity) {
		inGravity = false;
		}
	}
}
