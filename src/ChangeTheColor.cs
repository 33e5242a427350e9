using UnityEngine;

public class ChangeTheColor : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Fire1 is held, so this runs every frame while pressed and spawns one Sparks object per
		// frame.
		if (Input.GetButton ("Fire1")) {
			gameObject.GetComponent<Light> ().color = Color.cyan;
			Instantiate (Resources.Load("Sparks") as GameObject, gameObject.transform.position, gameObject.transform.rotation);
		}     
	}
}
