using System;
using UnityEngine;
using Xunit;

// The stand-in's scene is static: tests run one at a time, each from a fresh scene.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public abstract class SceneTest {
	protected SceneTest () {
		Host.Reset ();
	}

	protected static Vector3 V (float x, float y, float z) => new Vector3 (x, y, z);

	protected static GameObject Make (string name, string tag, Vector3 at, params Type[] parts) {
		GameObject g = new GameObject (name, parts) { tag = tag };
		g.transform.position = at;
		return g;
	}

	// A blank prefab under its path, tagged with its own name.
	protected static GameObject Asset (string path, params Type[] parts) {
		GameObject g = Make (path, path, V (0, 0, 0), parts);
		Host.RegisterAsset (path, g);
		return g;
	}

	protected static GameObject Box (Vector3 at, Quaternion rotation) {
		GameObject box = Make ("Box", "BoxGravity", at, typeof (BoxCollider));
		box.GetComponent<BoxCollider> ().isTrigger = true;
		box.transform.localScale = V (20, 20, 20);
		box.transform.rotation = rotation;
		return box;
	}

	// The shooter cubes of both sides and the obstacles that the menu spawns.
	protected static void MenuAssets () {
		Asset ("Red Shooter Cube").tag = "Enemy";
		Asset ("Blue Shooter Cube").tag = "Friend";
		foreach (string obstacle in new[] { "Obstacle1", "Obstacle2", "Obstacle3" })
			Asset (obstacle);
	}

	// A bolt prefab with its Emitter child and an impact prefab as its Particles.
	protected static GameObject Bolt (string tag, Type script) {
		GameObject impact = Asset ("Impact", typeof (ParticleSystem), typeof (ParticleGravity));
		GameObject bolt = Make (tag, tag, V (0, 0, 0), script, typeof (Rigidbody), typeof (BoxCollider));
		Make ("Emitter", "Untagged", V (0, 0, 0)).transform.parent = bolt.transform;
		Host.RegisterAsset (tag, bolt);
		script.GetField ("Particles").SetValue (bolt.GetComponent<MonoBehaviour> (), impact);
		return bolt;
	}

	// The player at the origin, under a camera 5 units behind it that looks along +Z.
	protected static GameObject Pilot () {
		Make ("Camera", "MainCamera", V (0, 0, -5), typeof (Camera));
		return Make ("Player", "Friend", V (0, 0, 0), typeof (Player), typeof (CubeInfo), typeof (Rigidbody), typeof (AudioSource));
	}

	protected static void Run (float seconds) {
		for (int i = 0; i < Math.Round (seconds / 0.02f); i++)
			Host.Frame (0.02f);
	}

	protected static int Count (string tag) => GameObject.FindGameObjectsWithTag (tag).Length;

	protected static void Near (Vector3 expected, Vector3 actual, float within = 0.01f) {
		Assert.True ((expected - actual).magnitude < within, $"expected {expected}, got {actual}");
	}
}
