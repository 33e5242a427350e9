using UnityEngine;

//script for animating the obstacles
public class Obstacle : MonoBehaviour {

	/// <summary>
	/// Flashes on hits and fades from changeColor to resetColor; cubes dim their core and light by
	/// HP.
	/// </summary>
	private Color changeColor = Color.cyan;
	private Color resetColor = Color.white;
	private float lerp;
	Color color;
	Color coreColor;
	float resetTime;
	Renderer[] renderers;
	bool active = true;
	float HP;
	float LightIntensity;
	float fullLightIntensity;
	// Use this for initialization
	void Start () {
		renderers = gameObject.GetComponentsInChildren<Renderer> ();
		//determins what color the obstacles will be foundationally based on tag
		switch (gameObject.tag) {
		case ("Friend"):
			changeColor = Color.yellow;
			resetColor = Color.cyan;
			coreColor = Color.white;
			CubeInfo fInfo = gameObject.GetComponent<CubeInfo> ();
			HP = fInfo.HP;
			LightIntensity = gameObject.GetComponent<Light> ().intensity;
			fullLightIntensity = LightIntensity;
			resetTime = 5.0f;
			break;
		case("Enemy"):
			changeColor = Color.yellow;
			resetColor = Color.red;
			coreColor = Color.white;
			CubeInfo eInfo= gameObject.GetComponent<CubeInfo> ();
			HP = eInfo.HP;
			LightIntensity = gameObject.GetComponent<Light> ().intensity;
			fullLightIntensity = LightIntensity;
			resetTime = 5.0f;
			break;
		case("Obstacle"):
			changeColor = Color.cyan;
			resetColor = Color.white;
			coreColor = Color.white;
			// Obstacles are treated as full HP.
			HP = 100;
			resetTime = 1.0f;
			break;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (active) {
			// Color change runs only while a hit animation is active.
			ColorChange ();
		}
	}
	void LateUpdate(){
		//finalize color and make sure no flash back
		if (color == resetColor && active) {
			active = false;
			lerp = 0f;
			// Core color scales by HP over 30; a 15 HP cube gets half brightness.
			coreColor = Color.white * (HP / 30);
			// Alpha above 1 is written directly into the Color.
			coreColor.a = 100;
			LightIntensity = fullLightIntensity * (HP / 30);
		} 
	}
	//triggered collide sequence so that it won't activate each frame for messy animation
	void OnCollisionEnter(Collision col){
		if (col.gameObject.tag == "Laser" || col.gameObject.tag == "RedLaser" || col.gameObject.tag == "Enemy" || col.gameObject.tag == "Friend") {
			// Restarting lerp at zero replays the flash from changeColor on each hit.
			active = true;
			lerp = 0f;
		}
	}
	//change color based on HP
	void ColorChange()
	{
		switch (gameObject.tag) {
		case("Friend"):
			CubeInfo fInfo = gameObject.GetComponent<CubeInfo> ();
			HP = fInfo.HP;
			gameObject.GetComponent<Light> ().intensity = LightIntensity;
			break;
		case("Enemy"):
			CubeInfo eInfo= gameObject.GetComponent<CubeInfo> ();
			HP = eInfo.HP;
			gameObject.GetComponent<Light> ().intensity = LightIntensity;
			break;
		default:
			// Untagged objects use 30, giving a scale factor of 1.
			HP = 30;
			break;
		}
		// resetTime is a rate: 5 fades in 0.2 seconds and 1 in a second.
		lerp += resetTime * Time.deltaTime;
		color = Color.Lerp (changeColor, resetColor, lerp);

		for (int i = 0; i < renderers.Length; i++) {
			gameObject.GetComponent<Renderer> ().material.SetColor ("_Color", color);
			gameObject.GetComponent<Renderer> ().material.SetColor ("_EmissionColor", color);
			// Children get the core color while this object's own renderer gets the fade color.
			renderers [i].material.SetColor ("_EmissionColor", coreColor);
		}
	}
}
