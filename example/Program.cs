// The start: plays the engine's and the editor's part for the scripts in src/. It registers the
// prefabs and scenes they load, plays the battle scene and the menu with set input, and prints
// once a second what the scripts did. Art is blank.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds each prefab once, registers the two scene builders, then runs the scenes in fixed steps,
/// feeding the scripts timed input, and prints a line each simulated second.
/// </summary>
static class Program {
	/// <summary>
	/// Seconds per frame: Play runs seconds / Step frames, so 6 seconds are 300 frames and 50
	/// frames make one second.
	/// </summary>
	const float Step = 0.02f;

	static GameObject Make (string name, string tag, params Type[] parts) {
		// The tag is set only after the constructor has added every listed component.
		return new GameObject (name, parts) { tag = tag };
	}

	static T Part<T> (GameObject g) => g.GetComponent<T> ();

	// Four fragments with the break-apart script under a cube.
	static GameObject Fragments (GameObject cube, Type script) {
		// Offsets come from i % 2 and i / 2 (integer division): i = 0..3 give (-0.25, -0.25),
		// (0.25, -0.25), (-0.25, 0.25) and (0.25, 0.25) around the cube's centre.
		for (int i = 0; i < 4; i++) {
			GameObject piece = Make ("Fragment", "Untagged", script, typeof (BoxCollider), typeof (Renderer));
			piece.transform.position = cube.transform.position + new Vector3 (i % 2 - 0.5f, i / 2 - 0.5f, 0) * 0.5f;
			piece.transform.localScale = new Vector3 (0.3f, 0.3f, 0.3f);
			// Parented after placing, so later moves of the cube carry the fragments along.
			piece.transform.parent = cube.transform;
		}
		return cube;
	}

	static GameObject Cube (string tag, params Type[] more) {
		// Every cube gets the same parts; only the tag passed in sets its side, Enemy or Friend,
		// and shooters add their extra parts after.
		GameObject cube = Make ("Cube", tag, typeof (Cube), typeof (CubeInfo), typeof (Rigidbody), typeof (BoxCollider), typeof (Obstacle), typeof (Light), typeof (Renderer));
		foreach (Type t in more)
			cube.AddComponent (t);
		return Fragments (cube, typeof (CubeChildren));
	}

	static GameObject Bolt (string tag, Type script) {
		// Name and tag are both the tag passed in, so Report can count live bolts by the tags
		// Laser and RedLaser.
		GameObject bolt = Make (tag, tag, script, typeof (Rigidbody), typeof (BoxCollider));
		Part<BoxCollider> (bolt).size = new Vector3 (0.2f, 0.2f, 3);
		Make ("Emitter", "Untagged").transform.parent = bolt.transform;
		return bolt;
	}

	static void RegisterPrefabs () {
		// RegisterAsset takes each prefab and its fragments out of the live scene, so only clones
		// made later run their scripts.
		Host.RegisterAsset ("Red Cube", Cube ("Enemy"));
		Host.RegisterAsset ("Red Shooter Cube", Cube ("Enemy", typeof (ShootLaser), typeof (AudioSource)));
		Host.RegisterAsset ("Blue Cube", Cube ("Friend"));
		Host.RegisterAsset ("Blue Shooter Cube", Cube ("Friend", typeof (ShootLaser), typeof (AudioSource)));
		for (int i = 1; i <= 3; i++) {
			GameObject obstacle = Make ("Obstacle" + i, "Obstacle", typeof (Obstacle), typeof (BoxCollider), typeof (Renderer));
			// Widths along X are 2, 4 and 6 for Obstacle1 to Obstacle3.
			obstacle.transform.localScale = new Vector3 (i * 2, 2, 2);
			Host.RegisterAsset ("Obstacle" + i, obstacle);
		}
		GameObject impact = Make ("Impact", "Untagged", typeof (ParticleSystem), typeof (ParticleGravity), typeof (KillSelf));
		Part<KillSelf> (impact).delay = 1;
		Host.RegisterAsset ("Impact", impact);
		GameObject laser = Bolt ("Laser", typeof (Laser)), redLaser = Bolt ("RedLaser", typeof (RedLaser));
		// Both bolt prefabs point at the one Impact prefab, set before they are registered so
		// clones carry the reference.
		Part<Laser> (laser).Particles = impact;
		Part<RedLaser> (redLaser).Particles = impact;
		Host.RegisterAsset ("Laser", laser);
		Host.RegisterAsset ("RedLaser", redLaser);
		GameObject sparks = Make ("Sparks", "Untagged", typeof (ParticleSystem), typeof (AudioSource), typeof (RandPitch), typeof (KillSelf));
		Part<KillSelf> (sparks).delay = 0.5f;
		Host.RegisterAsset ("Sparks", sparks);
		Host.RegisterAsset ("PlayDeath", Make ("PlayDeath", "Untagged", typeof (AudioSource), typeof (DeathSound)));
		Host.RegisterAsset ("FireTrail", Make ("FireTrail", "Untagged", typeof (ParticleSystem), typeof (ParticleSystemRenderer)));
		// The clips go under the deaths/ prefix, which Resources.LoadAll("deaths") matches.
		for (int i = 0; i < 10; i++)
			Host.RegisterAsset ("deaths/death" + i, new AudioClip ());
	}

	static void Battle () {
		// The player gets PlayerChildren fragments where cubes get CubeChildren.
		GameObject player = Fragments (Make ("Player", "Friend", typeof (Player), typeof (CubeInfo), typeof (BoxGravity), typeof (Rigidbody), typeof (BoxCollider), typeof (AudioSource)), typeof (PlayerChildren));
		Make ("Muzzle Light", "Untagged", typeof (Light), typeof (ChangeTheColor)).transform.parent = player.transform;
		GameObject cam = Make ("Main Camera", "MainCamera", typeof (Camera), typeof (CameraOrbitCopy));
		Part<CameraOrbitCopy> (cam).player = player;
		// A trigger tagged BoxGravity, 30 units across and centred at z = 30; the 90 degree roll
		// about Z turns its up to -X, so BoxGravity pulls bodies inside it toward +X.
		GameObject box = Make ("Gravity Box", "BoxGravity", typeof (BoxCollider));
		Part<BoxCollider> (box).isTrigger = true;
		box.transform.position = new Vector3 (0, 0, 30);
		box.transform.localScale = new Vector3 (30, 30, 30);
		box.transform.rotation = Quaternion.Euler (0, 0, 90);
		Make ("Island", "Untagged", typeof (SphereIsland)).transform.position = new Vector3 (0, 0, 30);
		Make ("Orientation", "Untagged", typeof (PlayerOrientation));
		GameObject hud = Make ("HUD", "Untagged", typeof (Canvas), typeof (PlayerGUI));
		Make ("Enemies Left", "Untagged", typeof (Text), typeof (EnemysLeft)).transform.parent = hud.transform;
		Make ("Health Bar", "Untagged", typeof (HealthBar)).transform.parent = hud.transform;
		// A single enemy placed 60 along Z, beyond the box.
		GameObject enemy = Make ("Enemy", "Enemy", typeof (CubeMovement), typeof (CubeInfo), typeof (Rigidbody), typeof (BoxCollider));
		enemy.transform.position = new Vector3 (0, 0, 60);
		Make ("Spawner", "Untagged", typeof (DoStuff));
	}

	static void Report () {
		// Looked up by name each time, and each part is added only if found, so the line still
		// prints in the menu scene where these objects do not exist.
		GameObject player = GameObject.Find ("Player"), text = GameObject.Find ("Enemies Left"), bar = GameObject.Find ("Health Bar");
		string line = $"t={Time.time,5:0.0}s scene={SceneManager.GetActiveScene ().name}";
		if (text != null)
			line += $" | {Part<Text> (text).text}";
		if (player != null)
			line += $" | HP {Part<CubeInfo> (player).HP} in box {Part<BoxGravity> (player).gravity != null} camera {(Camera.main.transform.position - player.transform.position).magnitude:0.0} away";
		if (bar != null)
			line += $" | bar {bar.transform.localScale.x}";
		int bolts = GameObject.FindGameObjectsWithTag ("Laser").Length + GameObject.FindGameObjectsWithTag ("RedLaser").Length;
		Console.WriteLine (line + $" | Enemy {GameObject.FindGameObjectsWithTag ("Enemy").Length} Friend {GameObject.FindGameObjectsWithTag ("Friend").Length} bolts {bolts}");
	}

	// Turns the camera halfway toward the nearest enemy through the mouse axes, as a player aims.
	static void Aim () {
		GameObject player = GameObject.Find ("Player");
		if (player == null)
			return;
		// The aim starts from 2 units above the player; to starts at zero, so the first enemy
		// found is always taken.
		Vector3 eye = player.transform.position + new Vector3 (0, 2, 0), to = new Vector3 ();
		foreach (GameObject enemy in GameObject.FindGameObjectsWithTag ("Enemy"))
			if (to.magnitude == 0 || (enemy.transform.position - eye).magnitude < to.magnitude)
				to = enemy.transform.position - eye;
		Vector3 now = Camera.main.transform.eulerAngles;
		// Yaw is the heading from +Z toward +X, less the camera's yaw: an enemy along +X gives 90,
		// so a camera at 30 gets 60.
		float yaw = MathF.Atan2 (to.x, to.z) * 180 / MathF.PI - now.y, pitch = -MathF.Asin (to.y / to.magnitude) * 180 / MathF.PI - now.x;
		// IEEERemainder brings the angle into -180..180 so the turn goes the short way: 350
		// becomes -10.
		Host.SetInput ("Mouse X", (float) Math.IEEERemainder (yaw, 360) / 4);
		Host.SetInput ("Mouse Y", -(float) Math.IEEERemainder (pitch, 360) / 2);
	}

	/// <summary>
	/// Each input holds its value from `from` (inclusive) to `to` (exclusive), in seconds since
	/// this call began.
	/// </summary>
	static void Play (float seconds, bool aim, params (float from, float to, string name, float value)[] inputs) {
		float start = Time.time;
		for (int frame = 1; frame <= Math.Round (seconds / Step); frame++) {
			float t = Time.time - start;
			// All named inputs are zeroed first, so two windows on one name, as the scroll wheel
			// has, do not clear each other; names not listed keep their last value.
			foreach (var i in inputs)
				Host.SetInput (i.name, 0);
			foreach (var i in inputs)
				if (t >= i.from && t < i.to)
					Host.SetInput (i.name, i.value);
			// Aim runs after the list, so its mouse values replace any listed ones.
			if (aim)
				Aim ();
			Host.Frame (Step);
			// 50 frames of 0.02 s, one report per simulated second.
			if (frame % 50 == 0)
				Report ();
		}
	}

	static void Main () {
		// Prefabs are registered first, so scene builders and scripts can load them by path.
		RegisterPrefabs ();
		Host.RegisterScene ("Battle", Battle);
		Host.RegisterScene ("MainMenu", () => Make ("Menu", "Untagged", typeof (MainMenu)));
		// Only queued: the Battle scene is built at the end of the first frame of Play, and its
		// scripts start on the second.
		SceneManager.LoadScene ("Battle");
		Play (6, false,
			(0, 5, "Vertical", 1), (1, 2, "Horizontal", 1), (2, 3, "Jump", 1), (0, 6, "Fire1", 1), (0, 2, "Mouse X", 0.2f),
			(0, 1, "Mouse Y", 0.5f), (3, 4, "Mouse ScrollWheel", -0.01f), (4, 5.5f, "Mouse ScrollWheel", 0.01f));
		// Cancel is set only during the last 0.1 s, about five frames.
		Play (24, true, (0, 24, "Fire1", 1), (0, 24, "Dampen", 1), (23.9f, 24, "Cancel", 1));
		Play (6, false, (4, 4.1f, "Cancel", 1));
		// Eight seconds with no listed input.
		Play (8, false);
	}
}
