/*
 * An automatic shooter for tagged cubes. Start picks the target tag and laser prefab from this
 * object's own tag; any other tag leaves both unset. Each frame it finds the nearest target by
 * squared distance, checks line of sight with a raycast and fires once its cooldown has passed.
 */
using UnityEngine;

public class ShootLaser : MonoBehaviour {

	/// <summary>
	/// Next allowed fire time; after each shot it becomes Time.time plus 0.2 to 1 second.
	/// </summary>
	float delay = 0.4f;
	float max = 4;
	float min = -4;

	string enemyTag;
	Vector3 cubePos;
	Vector3 enemyPos;
	Vector3 enemyHeading;
	Vector3 nearestHeading;

	GameObject[] enemyList;
	GameObject nearestEnemy;
	float nearestDist;
	float enemyDist;

	Object laser;

	bool inSight;

	// Use this for initialization
	void Start () {
		switch (gameObject.tag) {
		case "Enemy":
			enemyTag = "Friend";
			laser = Resources.Load ("RedLaser", typeof(GameObject));
			break;
		case "Friend":
			enemyTag = "Enemy";
			laser = Resources.Load ("Laser", typeof(GameObject));
			break;
		}
	}
	
	// Update is called once per frame
	void Update () {
		FindEnemy (enemyTag);
		CheckLOS ();

		// A shot needs a target found this frame and in sight.
		if (delay < Time.time && nearestEnemy != null && inSight) {
			delay = Random.Range(0.2f,1);
			delay += Time.time;

			Quaternion spread = Quaternion.Euler(new Vector3(Random.Range(min, max), Random.Range(min, max), Random.Range(min, max)));
			// Spawns 2 units toward the target, with rotation facing away from it as the laser
			// prefabs expect.
			Instantiate (laser, gameObject.transform.position+ nearestHeading.normalized*-2, Quaternion.LookRotation(nearestHeading.normalized)*spread);
			AudioSource audio = gameObject.GetComponent<AudioSource>();
			audio.pitch = Random.Range(0.9f,1);
			audio.Play();
		}
	}

	void FindEnemy(string tag){
		cubePos = gameObject.transform.position;

		enemyList = GameObject.FindGameObjectsWithTag (tag);

		// The sentinel is a squared distance, so targets beyond about 316 units are never chosen.
		nearestDist = 100000;
		nearestEnemy = null;


		for (int i=0; i<enemyList.Length; i++) {
			enemyPos = enemyList [i].transform.position;

			// Points from the target to the shooter, and is reused as the aim heading.
			enemyHeading = cubePos - enemyPos;
			enemyDist = enemyHeading.sqrMagnitude;

			if (enemyDist < nearestDist) {
				nearestDist = enemyDist;
				nearestHeading = enemyHeading;
				nearestEnemy = enemyList [i];
			}
		}
	}

	void CheckLOS(){
		inSight = false;

		if (nearestEnemy != null) {
			RaycastHit hit;
			Physics.Raycast (transform.position, (nearestEnemy.transform.position - transform.position).normalized, out hit);

			// In sight when the first hit lies within 2 units of the target's distance; a nearer
			// obstacle makes the distances differ.
			if ((transform.position-hit.point).magnitude.AlmostEquals((nearestEnemy.transform.position-transform.position).magnitude, 2)) {
				inSight = true;
			}
		}
	}
}
