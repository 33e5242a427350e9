/*
 * A child piece of a cube that breaks away when the parent CubeInfo's HP reaches zero. The
 * collider stays off while the piece is attached. NoHealth runs once to detach the piece and give
 * it its own spinning Rigidbody and fire trail, then each frame shrinks it and fades its color
 * until it is destroyed.
 */
using UnityEngine;

public class PlayerChildren : MonoBehaviour {

	CubeInfo parentScript;
	GameObject parent;
	Rigidbody CubeRigid;
	BoxCollider Col;
	float Drag = .5f;
	float deathForce = 1000;
	float scale;
	float lerp;
	/// <summary>
	/// Guards NoHealth so the piece detaches and gets its Rigidbody only once.
	/// </summary>
	bool activated = true;
	float colorLerp;


	void Start () {
		parentScript=gameObject.GetComponentInParent<CubeInfo> ();
		Col=gameObject.GetComponent<BoxCollider> ();
		Col.enabled = false;
	}

	void Update(){
		if (parentScript.HP <= 0 && activated) {
			NoHealth ();
		}

		if (parentScript.HP <= 0) {
			// At 0.25 per second, the scale goes from 0.3 to 0 in 4 seconds.
			lerp += 0.25f*Time.deltaTime;
			scale = Mathf.Lerp (0.3f, 0f, lerp);
			transform.localScale = new Vector3 (scale, scale, scale);

			// Reaches 1 after 2 seconds, taking emission from 5 down to 0.
			colorLerp += 0.5f*Time.deltaTime;
			colorLerp = Mathf.Clamp (colorLerp, 0, 1);
			Renderer rend = gameObject.GetComponent<Renderer>();
			float emission = Mathf.Lerp (5, 0, colorLerp);
			// Red stays at 0. Green, blue and alpha follow emission, giving values above 1.
			Color finalColor = new Color (0, 100, 100);
			finalColor.b = emission;
			finalColor.g = emission;
			finalColor.a = emission;
			rend.material.SetColor ("_EmissionColor", finalColor);
			rend.material.SetColor ("_Color", finalColor);
		}
	}
		
	void NoHealth()
	{
		activated = false;
		// Unparenting first lets the new Rigidbody move the piece on its own.
		gameObject.transform.parent = null;
		Col.enabled = true;
		gameObject.AddComponent<Rigidbody> ();

		CubeRigid = gameObject.GetComponent<Rigidbody> ();
		CubeRigid.useGravity = false;
		CubeRigid.mass = 1;
		CubeRigid.drag = Drag;
		CubeRigid.angularDrag = 0;
		Col.size = new Vector3 (1, 1, 1);
		CubeRigid.AddTorque (new Vector3 (Random.Range (0f, 100f), Random.Range (0f, 100f), Random.Range (0f, 100f)));


		GameObject fireTrail = Instantiate(Resources.Load("FireTrail"),gameObject.transform.position + new Vector3(0,0.3f,0),gameObject.transform.rotation) as GameObject;
		fireTrail.transform.parent =gameObject.transform;
		fireTrail.GetComponent<ParticleSystemRenderer> ().material.SetColor("_EmissionColor", Color.cyan);

		// Destroyed 7 seconds after detaching; the piece has fully shrunk at 4 seconds.
		Destroy (gameObject, 7);
	}
}
