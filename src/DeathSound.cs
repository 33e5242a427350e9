using UnityEngine;

public class DeathSound : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Object[] deathSounds = Resources.LoadAll ("deaths");
		//choose random number out of audio clips
		int randSound = Random.Range (0, deathSounds.Length);
		AudioSource audio = gameObject.GetComponent<AudioSource> ();
		//choose random pitch
		audio.pitch = Random.Range (0.8f, 1.2f);
		audio.PlayOneShot (deathSounds [randSound] as AudioClip);
		//destroy after 5 seconds of playing
		Destroy (gameObject, 5.0f);
	}
}
