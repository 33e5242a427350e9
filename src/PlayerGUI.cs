/*
 * Hides this canvas once the "Player" object's HP is zero or below.
 */
using UnityEngine;

public class PlayerGUI : MonoBehaviour {

	CubeInfo playerScript;

	void Start(){
		playerScript=	GameObject.Find("Player").GetComponent<CubeInfo>();
	}

	void Update(){
		if (playerScript.HP <= 0) {
			gameObject.GetComponent<Canvas> ().enabled = false;
		}
	}
}
