// Stand-in for the Unity engine's components and services that the scripts call: physics bodies
// and colliders, camera, light, renderer, particles, audio, UI, input, time, log, resources and
// scenes. Nothing is drawn or heard; each part keeps the state that the scripts set and read.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	// Force and torque change velocity by force x deltaTime / mass; Host moves the body.
	public class Rigidbody : Component {
		public Vector3 velocity, angularVelocity;
		/// <summary>
		/// drag, angularDrag and useGravity are stored but never read, so bodies neither slow down
		/// nor fall, unlike Unity, which applies them.
		/// </summary>
		public float mass = 1, drag, angularDrag;
		public bool useGravity = true;

		public void AddForce (Vector3 force) => velocity += force * (Time.deltaTime / mass);
		public void AddTorque (Vector3 torque) => angularVelocity += torque * (Time.deltaTime / mass);

		// Pushes away from position, falling to nothing at radius.
		public void AddExplosionForce (float force, Vector3 position, float radius) {
			Vector3 away = transform.position - position;
			if (away.magnitude > 0 && away.magnitude < radius)
				AddForce (away.normalized * force * (1 - away.magnitude / radius));
		}
	}

	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider {
		public Vector3 size = new Vector3 (1, 1, 1);
	}

	public class Collision {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
	}

	public struct RaycastHit {
		public Vector3 point;
		public float distance;
	}

	public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }

	public static class Physics {
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo) {
			return Host.Raycast (origin, direction, out hitInfo, float.PositiveInfinity, true);
		}

		// Every collider is on layer 0, so the mask is not read.
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction) {
			return Host.Raycast (origin, direction, out hitInfo, maxDistance, queryTriggerInteraction != QueryTriggerInteraction.Ignore);
		}
	}

	public class Camera : Behaviour {
		public static Camera main => Host.scene.Where (g => g.tag == "MainCamera").Select (g => g.GetComponent<Camera> ()).FirstOrDefault (c => c != null && c.enabled);
	}

	public class Light : Behaviour {
		public Color color = Color.white;
		public float intensity = 1;
	}

	public class Material {
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color> ();
		public void SetColor (string name, Color value) => colors[name] = value;
		public Color GetColor (string name) => colors.TryGetValue (name, out Color c) ? c : default;
	}

	public class Renderer : Component {
		Material own;
		// Made on first use, so copies of a prefab do not share one.
		public Material material => own ??= new Material ();
	}

	public class ParticleSystemRenderer : Renderer {
	}

	public class ParticleSystem : Component {
		public struct Particle {
			public Vector3 velocity;
		}

		Particle[] live = new Particle[0];

		/// <summary>
		/// Emitted particles have zero velocity and never expire, unlike Unity, where particles
		/// take their speed and lifetime from the system's settings.
		/// </summary>
		public void Emit (int count) => live = live.Concat (new Particle[count]).ToArray ();

		public int GetParticles (Particle[] particles) {
			int n = Math.Min (particles.Length, live.Length);
			Array.Copy (live, particles, n);
			return n;
		}

		public void SetParticles (Particle[] particles, int size) => live = particles.Take (size).ToArray ();
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public float pitch = 1;
		/// <summary>
		/// Nothing sets this back to false, unlike Unity, where it turns false once the clip ends.
		/// </summary>
		public bool isPlaying;
		public void Play () => isPlaying = true;
		public void PlayOneShot (AudioClip clip) => isPlaying = true;
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public class Canvas : Behaviour {
	}

	public enum CursorLockMode { None, Locked, Confined }

	public static class Cursor {
		public static bool visible = true;
		public static CursorLockMode lockState;
	}

	public static class Input {
		public static float GetAxis (string axisName) => Host.input.TryGetValue (axisName, out float v) ? v : 0;
		public static bool GetButton (string buttonName) => GetAxis (buttonName) != 0;
		public static bool GetButtonDown (string buttonName) => Host.down.Contains (buttonName);
	}

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public static class Debug {
		public static void Log (object message) => Console.Error.WriteLine (message);
	}

	public static class Resources {
		public static Object Load (string path) => Host.assets.TryGetValue (path, out Object asset) ? asset : null;
		public static Object Load (string path, Type systemTypeInstance) => systemTypeInstance.IsInstanceOfType (Load (path)) ? Load (path) : null;
		public static Object[] LoadAll (string path) => Host.assets.Where (a => a.Key.StartsWith (path + "/")).Select (a => a.Value).ToArray ();
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text;
	}
}

namespace UnityEngine.SceneManagement {
	public struct Scene {
		public string name;
	}

	public static class SceneManager {
		public static void LoadScene (string sceneName) => Host.LoadScene (sceneName);
		public static Scene GetActiveScene () => new Scene { name = Host.activeScene };
	}
}
