using UnityEngine;

public class SphereIsland : MonoBehaviour {

	GameObject[] objects; 

	// Use this for initialization
	void Start () {

		objects = GameObject.FindGameObjectsWithTag ("Friend");
	}
	
	// Update is called once per frame
	void Update () {
		for (int i = 0; i < objects.Length; i++) {
			Rigidbody rigid = objects[i].GetComponent<Rigidbody>();

			Vector3 startV = objects[i].transform.position;

			Vector3 dif = gameObject.transform.position - startV;
			// dif/sqrMagnitude is the direction divided by distance. At 10 units the force is 500
			// per second.
			rigid.AddForce (dif/dif.sqrMagnitude*5000*Time.deltaTime);
		}
	}
}
