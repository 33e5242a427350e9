using UnityEngine;

//health bar that changes the scale with player health
public class HealthBar : MonoBehaviour {

	public GameObject player;
	private CubeInfo playerScript;
	private float HP;
	private Transform bar;
	private float scale;
	// Use this for initialization
	void Start () {
		//grabs player and script
		player = GameObject.Find ("Player");
		playerScript = player.GetComponent<CubeInfo> ();
		bar = gameObject.GetComponent<Transform> ();
	}
	
	// Update stats
	void Update () {
		//update health of player
		HP = playerScript.HP;
		//stop display when dead and self destruct
		if (HP <= 0) {
			// Destroy takes effect after this frame, so the scale below is still set once.
			Destroy (gameObject);
		}
		// Width is 6 per HP; 100 HP gives a bar 600 wide.
		scale = HP * 6;
		//assign new scale
		bar.transform.localScale = new Vector3 (scale, 10, 10);
	}
}
