using UnityEngine;

public class KillSelf : MonoBehaviour {
	//delay before destroy, default is fine btw

	public float delay = 5.0f;
	// Use this for initialization
	void Start () {
		// Destroys its object after delay seconds, 5 by default.
		Destroy (gameObject, delay);

	}
}
