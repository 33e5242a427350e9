using UnityEngine;

//a script that stores variables for easy access from cubes that need variables for functions
public class CubeInfo : MonoBehaviour {
	public float HP;
	public Rigidbody boxRigid;
	// Use this for initialization
	void Start () {
		boxRigid = gameObject.GetComponent<Rigidbody> ();
		// Untagged or other tags keep HP at its inspector value.
		switch (gameObject.tag) {
		case ("Enemy"):
			HP = 30;
			break;
		case ("Player"):
			HP = 100;
			break;
		case ("Friend"):
			HP = 30;
			break;
		}
	}
}
