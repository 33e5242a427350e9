using UnityEngine;
using UnityEngine.SceneManagement;

//spawns cubes and furniture into battlefield
public class DoStuff : MonoBehaviour {

	string[] cube = { "Red Cube", "Red Shooter Cube" };
	string[] obstacles = { "Obstacle1", "Obstacle2", "Obstacle3" };
	float yMin;
	float yMax = 100.0f;
	float zRange = 50.0f;
	Vector3 randPos;

	// Use this for initialization
	void Start () {
		//spawn in cubes and obstacles
		SpawnCubes (12, 0, 100f, 100f, 100f);
		// Index 1 spawns shooter cubes; 12 plain and 6 shooter red cubes in all.
		SpawnCubes (6, 1, 100f, 100f, 100f);
		SpawnObstacles (30, 0, 100f, 100f, 100f);
		SpawnObstacles (30, 1, 100f, 100f, 100f);
		SpawnObstacles (30, 2, 100f, 100f, 100f);
	}
	
	// Update is called once per frame
	void Update () {
		//press escape to exit back to menu
		if (Input.GetButtonDown ("Cancel")) {
			// Escape returns to the menu scene.
			SceneManager.LoadScene ("MainMenu");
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
				// Translate is local, so the 6-unit drop follows the object's own up.
				obstacle.transform.Translate (0, -6 + Random.Range (-0.1f, 0.1f), 0);
				if (Random.value > 0.5f) {
					// Half the Obstacle3 pieces are turned 90 degrees about their up axis.
					obstacle.transform.Rotate (0, 90, 0);
				}
			}
		}
	}
}
