using UnityEngine;

public class RandPitch : MonoBehaviour {

	// Use this for initialization
	void Start () {
		AudioSource a = gameObject.GetComponent<AudioSource>();
		// Each instance gets a pitch from 0.8 to 1.2, so repeated sounds differ.
		a.pitch = Random.Range (0.8f,1.2f);
	}
}
