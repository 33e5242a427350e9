using UnityEngine;
using UnityEngine.SceneManagement;

//demo script for showing stuff off
public class MainMenu : MonoBehaviour {

	string[] cube = { "Red Cube", "Red Shooter Cube", "Blue Cube", "Blue Shooter Cube" };
	string[] obstacles = { "Obstacle1", "Obstacle2", "Obstacle3" };
	float yMin;
	float yMax = 100.0f;
	float zRange = 50.0f;
	Vector3 randPos;

	// Use this for initialization
	void Start () {
		// Volume is set for the whole game, not only this scene.
		AudioListener.volume = 0.1f; //sound is too loud
		Cursor.visible = true;
		Cursor.lockState = CursorLockMode.Confined;
		// Only indexes 1 and 3 are used, so the menu shows shooter cubes only.
		SpawnCubes (15, 1, 50f, 100f, 50f);
		SpawnCubes (15, 3, 50f, 100f, 50f);
		SpawnObstacles (30, 0, 100f, 100f, 100f);
		SpawnObstacles (30, 1, 100f, 100f, 100f);
		SpawnObstacles (30, 2, 100f, 100f, 100f);
	}
	
	// Update is called once per frame
	void Update () {
		//restart level
		if (Input.GetButtonDown ("Cancel")) {
			// Cancel reloads this scene.
			SceneManager.LoadScene (SceneManager.GetActiveScene().name);
		}
		GameObject[] enemyList = GameObject.FindGameObjectsWithTag ("Enemy");
		GameObject[] allylist = GameObject.FindGameObjectsWithTag ("Friend");
		//spawn red cubes in if 10 or fewer are left
		if (enemyList.Length <= 10) {
			Debug.Log ("Spawning Red Cubes");
			SpawnCubes (8, 1, 50f, 100f, 50f);
		}
		//spawn blue cubes in if 10 or fewer are left
		if (allylist.Length <= 10) {
			Debug.Log ("Spawning Blue Cubes");
			// Index 3 spawns blue shooter cubes.
			SpawnCubes (8, 3, 50f, 100f, 50f);
		}
	}

	void SpawnCubes(int number, int index, float xRange, float yRange, float zRange){
		for (int i = 0; i < number; i++) {
			//load position from array of strings for names on the left and position / rotation of cube from inspector
			GameObject spawn = Instantiate (Resources.Load (cube[index])) as GameObject;
			//couldn't make sense of the layout so it is all random now
			spawn.transform.position = new Vector3 (Random.Range (-xRange, xRange), Random.Range (-yRange, yRange), Random.Range (-zRange, zRange));
		}
	}

	void SpawnObstacles(int number, int index, float xRange, float yRange, float zRange){
		for (int i = 0; i < number; i++) {
			//load position from array of strings for names on the left and position / rotation of cube from inspector
			GameObject obstacle = Instantiate (Resources.Load (obstacles[index])) as GameObject;
			//couldn't make sense of the layout so it is all random now
			randPos = new Vector3 (Random.Range (-xRange, xRange), Random.Range (-yRange, yRange), Random.Range (-zRange, zRange));
			obstacle.transform.position = randPos;
			//shift Obstacle3 down and randomly turn it
			if (obstacles [index] == "Obstacle3") {
				// Translate is local, so the drop follows the object's own up.
				obstacle.transform.Translate (0, -6 + Random.Range (-0.1f, 0.1f), 0);
				if (Random.value > 0.5f) {
					obstacle.transform.Rotate (0, 90, 0);
				}
			}
		}
	}
}
