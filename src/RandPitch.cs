using UnityEngine;

public class RandPitch : MonoBehaviour {

	// Use this for initialization
	void Start () {
		AudioSource audio = gameObject.GetComponent<AudioSource>();
		// Each instance gets a pitch from 0.8 to 1.2, so repeated sounds differ.
		audio.pitch = Random.Range (0.8f,1.2f);
	}
}
