/*
 * Follows the Player's position and slerps its rotation toward the gravity transform held by the
 * player's BoxGravity, or toward identity when there is none. A new gravity transform restarts the
 * blend from the current rotation. If the previous gravity was a z-roll of 90 or 270 and the new
 * one reads (0,180,180), it first turns to (0,0,180) and then blends on.
 */
using UnityEngine;

public class PlayerOrientation : MonoBehaviour {

	GameObject player;
	BoxGravity gravityScript;
	float rotSpeed = 1f;
	float lerp;
	Transform gravity;
	Quaternion startRot;
	CameraOrbitCopy camScript;
	float rollAxis;
	bool isX;
	bool active;


	void Start () {
		player=GameObject.Find("Player");
		gravityScript = player.GetComponent<BoxGravity>();
		camScript = Camera.main.GetComponent<CameraOrbitCopy>();
	}

	void Update () {
		if (player.gameObject != null) {
			transform.position = player.transform.position;
		}

		if (gravityScript.gravity != null) {
			if (gravity != gravityScript.gravity) {
				// Restarts the blend from where the rotation is now, so a switch does not snap.
				lerp = 0;
				startRot = transform.rotation;
				gravity = gravityScript.gravity;
			}

			if (gravity.rotation.eulerAngles.AlmostEquals (new Vector3 (0, 180, 180), 1f) && isX == true) {
				active = true;
			}

			if (active == true) {
				// At rotSpeed 1, lerp reaches 1 after about one second.
				transform.rotation = Quaternion.Slerp(startRot, Quaternion.Euler(0,0,180), lerp);
				if (lerp >= 1) {
					active = false;
					lerp = 0;
					startRot = transform.rotation;
				}
			}

			if (lerp < 1 && active == false) {
				transform.rotation = Quaternion.Slerp(startRot, gravity.rotation, lerp);
			}


			lerp += Time.deltaTime * rotSpeed;

			// Computed after the check above, so that check sees the value from the previous
			// frame's gravity.
			if (gravityScript.gravity.rotation.eulerAngles.AlmostEquals (new Vector3 (0, 0, 90), 1f) || gravityScript.gravity.rotation.eulerAngles.AlmostEquals (new Vector3 (0, 0, 270), 1f)) {
				isX = true;
			} else {
				isX = false;
			}

		} else{
			if (gravity != gravityScript.gravity) {
				lerp = 0;
				startRot = transform.rotation;
				gravity = gravityScript.gravity;
				active = false;
			}
			lerp += Time.deltaTime * rotSpeed;
			transform.rotation = Quaternion.Slerp(startRot, Quaternion.Euler(0,0,0), lerp);

		}
	}
}
