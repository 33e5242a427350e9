using UnityEngine;

//knows the gravity box its object is in and pulls the body toward the box's down
public class BoxGravity : MonoBehaviour {

	public Transform gravity;
	private Rigidbody rigid;

	// Use this for initialization
	void Start () {
		rigid = gameObject.GetComponent<Rigidbody> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (gravity != null) {
			//pull toward the box's down like the particles do
			rigid.velocity -= gravity.up * Time.deltaTime * 10;
		}
	}

	void OnTriggerEnter(Collider col){
		if (col.tag == "BoxGravity") {
			gravity = col.transform;
		}
	}

	void OnTriggerExit(Collider col){
		if (col.transform == gravity) {
			gravity = null;
		}
	}
}
