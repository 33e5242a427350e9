using UnityEngine;

//these are the children of a cubeParent or cube that are the visuals and hold no script and no main logic
public class CubeChildren : MonoBehaviour {
	private float Drag = 0.5f;
	private float deathForce = 1000.0f;
	private CubeInfo parentScript;
	private Rigidbody CubeRigid;
	private BoxCollider Col;
	private float scale;
	private float lerp;
	private float colorLerp;
	private bool dead;
	private bool activated = true;
    // Use this for initialization
    //find parent script and init vars
    void Start () {
		parentScript = gameObject.GetComponentInParent<CubeInfo> ();
		Col = gameObject.GetComponent<BoxCollider> ();
		// Collider stays off while the piece is part of the parent and is switched on only once it
		// breaks away.
		Col.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		//check the parent tag for death when it is self
		if (parentScript.HP <= 0) {
			dead = true;
		}
		//do cool shenanagins when cube children enable to look cool
		if (dead) {
			// At 0.25 per second the piece shrinks from 0.3 to zero over 4 seconds.
			lerp += 0.25f * Time.deltaTime;
			scale = Mathf.Lerp (0.3f, 0.0f, lerp);
			transform.localScale = new Vector3 (scale, scale, scale);

			// Emission fades from 5 to 0 over 2 seconds.
			colorLerp += 0.5f * Time.deltaTime;
			colorLerp = Mathf.Clamp (colorLerp, 0, 1);
			Renderer rend = gameObject.GetComponent<Renderer> ();
			float emission = Mathf.Lerp (5.0f, 0.0f, colorLerp);
			Color finalColor = new Color (100.0f, 0.0f,0.0f);
			finalColor.r = emission;
			finalColor.a = emission;

			rend.material.SetColor ("_EmissionColor", finalColor);
			rend.material.SetColor ("_Color", finalColor);
		}
		// activated makes the break-away run only once per piece.
		if(parentScript.HP <= 0 && activated){
			NoHealth ();
		}
	}
	//detaches from parent and applies different rigidbody parameters for better view
	void NoHealth(){
		activated = false;
		// Detaching first lets the piece move freely under its own new Rigidbody.
		gameObject.transform.parent = null;

		Col.enabled = true;
		gameObject.AddComponent<Rigidbody> ();
		CubeRigid = gameObject.GetComponent<Rigidbody> ();
		CubeRigid.useGravity = false;
		CubeRigid.mass = 1;
		CubeRigid.drag = Drag;
		CubeRigid.angularDrag = 0;
		Col.size = new Vector3 (1, 1, 1);
		CubeRigid.AddTorque (new Vector3 (Random.Range(0f, 100f),Random.Range(0f, 100f),Random.Range(0f, 100f)));
		GameObject fireTrail  = (GameObject) Instantiate (Resources.Load ("FireTrail"), gameObject.transform.position + new Vector3(0, 0.3f, 0), gameObject.transform.rotation);
		fireTrail.transform.parent = gameObject.transform;
		// Pieces are removed 7 seconds after breaking away, after the 4-second shrink ends.
		Destroy (gameObject, 7.0f);
	}
}
