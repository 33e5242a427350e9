using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the live count of Enemy-tagged objects each frame.
/// </summary>
public class EnemysLeft : MonoBehaviour {
	private float amount;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		//finds length of arraye of cubes with enemy tag
		GameObject[] enemyCube = GameObject.FindGameObjectsWithTag ("Enemy");
		// Counts all Enemy-tagged objects, including enemy-tagged obstacles.
		amount = enemyCube.Length;
		//stores text object
		Text text = gameObject.GetComponent<Text> ();
		//assignes text with math
		text.text = "Enemies left: " + amount;
	}
}
