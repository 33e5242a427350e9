// Stand-in for the part that the Unity engine and its editor play around the scripts: one scene of
// live objects, assets registered by path, scene builders by name, input values, and one frame
// at a time (time, Start, sphere contacts, Update, LateUpdate, delayed destroys). For the example
// and the tests only; the scripts never call it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Host {
		internal static readonly List<GameObject> scene = new List<GameObject> ();
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object> ();
		internal static readonly Dictionary<string, float> input = new Dictionary<string, float> ();
		internal static readonly HashSet<string> down = new HashSet<string> ();
		internal static string activeScene = "", nextScene;
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action> ();
		static readonly HashSet<string> held = new HashSet<string> ();
		static readonly HashSet<Behaviour> started = new HashSet<Behaviour> ();
		static readonly Dictionary<Object, float> doomed = new Dictionary<Object, float> (ReferenceEqualityComparer.Instance);
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)> ();

		// Empties the scene and forgets assets, builders, input and time.
		public static void Reset () {
			foreach (GameObject g in scene.ToList ())
				Kill (g);
			foreach (var set in new System.Collections.IDictionary[] { assets, input, builders, doomed })
				set.Clear ();
			down.Clear ();
			held.Clear ();
			started.Clear ();
			touching.Clear ();
			activeScene = "";
			nextScene = null;
			Time.time = 0;
			Random.source = new System.Random (1);
		}

		// Takes the asset, with its children, out of the scene; Resources.Load finds it by path.
		public static void RegisterAsset (string path, Object asset) {
			if (asset is GameObject g)
				scene.RemoveAll (o => g.GetComponentsInChildren<Transform> ().Any (t => t.gameObject == o));
			assets[path] = asset;
		}

		public static void RegisterScene (string name, Action build) => builders[name] = build;

		// A button is held while its value is not 0.
		public static void SetInput (string name, float value) => input[name] = value;

		// Takes effect at the end of the frame, as the engine does.
		internal static void LoadScene (string name) => nextScene = name;

		static void Load (string name) {
			foreach (GameObject g in scene.ToList ())
				Kill (g);
			activeScene = name;
			nextScene = null;
			builders[name] ();
		}

		internal static void Destroy (Object obj, float delay) {
			if (!doomed.TryGetValue (obj, out float due) || Time.time + delay < due)
				doomed[obj] = Time.time + delay;
		}

		static void Kill (Object obj) {
			if (obj is Component c) {
				c.destroyed = true;
				c.gameObject.parts.Remove (c);
				return;
			}
			GameObject root = (GameObject) obj;
			root.transform.parent = null;
			foreach (Transform t in root.GetComponentsInChildren<Transform> ()) {
				t.gameObject.destroyed = true;
				t.gameObject.parts.ForEach (p => p.destroyed = true);
				scene.Remove (t.gameObject);
			}
		}

		public static void Frame (float deltaTime) {
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			down.Clear ();
			foreach (var i in input)
				if (i.Value == 0)
					held.Remove (i.Key);
				else if (held.Add (i.Key))
					down.Add (i.Key);

			for (bool more = true; more; ) {
				more = false;
				foreach (MonoBehaviour b in Behaviours ())
					if (started.Add (b)) {
						Call (b, "Start", null);
						more = true;
					}
			}
			Move (deltaTime);
			foreach (string message in new[] { "Update", "LateUpdate" })
				foreach (MonoBehaviour b in Behaviours ().Where (started.Contains))
					Call (b, message, null);

			foreach (var d in doomed.Where (d => d.Value <= Time.time + 1e-4f).ToList ()) {
				doomed.Remove (d.Key);
				if (!d.Key.destroyed)
					Kill (d.Key);
			}
			if (nextScene != null)
				Load (nextScene);
		}

		static List<MonoBehaviour> Behaviours () => scene.SelectMany (g => g.parts.OfType<MonoBehaviour> ()).Where (b => b.enabled).ToList ();
		static List<Collider> Colliders () => scene.SelectMany (g => g.parts.OfType<Collider> ()).Where (c => c.enabled).ToList ();

		static float Radius (Collider c) {
			Vector3 size = (c as BoxCollider)?.size ?? new Vector3 (1, 1, 1), scale = c.transform.localScale;
			return Math.Max (size.x * scale.x, Math.Max (size.y * scale.y, size.z * scale.z)) / 2;
		}

		// Bodies move by their velocity; colliders are spheres, and pairs that start or stop to
		// overlap get their collision and trigger messages.
		static void Move (float dt) {
			foreach (Rigidbody body in scene.SelectMany (g => g.parts.OfType<Rigidbody> ()).ToList ()) {
				body.transform.position += body.velocity * dt;
				float spin = body.angularVelocity.magnitude * dt;
				if (spin > 0)
					body.transform.rotation = new Quaternion (System.Numerics.Quaternion.CreateFromAxisAngle (body.angularVelocity.normalized.N, spin)) * body.transform.rotation;
			}
			List<Collider> all = Colliders ();
			var now = new HashSet<(Collider, Collider)> ();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++) {
					Collider a = all[i], b = all[j];
					float reach = Radius (a) + Radius (b);
					if ((a.transform.position - b.transform.position).sqrMagnitude >= reach * reach || a.gameObject == b.gameObject
						|| a.GetComponent<Rigidbody> () == null && b.GetComponent<Rigidbody> () == null)
						continue;
					now.Add ((a, b));
					bool trigger = a.isTrigger || b.isTrigger, first = !touching.Contains ((a, b));
					if (trigger)
						Both (a, b, first ? "OnTriggerEnter" : "OnTriggerStay", x => x);
					else if (first)
						Both (a, b, "OnCollisionEnter", x => new Collision { gameObject = x.gameObject });
				}
			foreach (var (a, b) in touching.Where (p => !now.Contains (p) && (p.Item1.isTrigger || p.Item2.isTrigger)))
				Both (a, b, "OnTriggerExit", x => x);
			touching = now;
		}

		static void Both (Collider a, Collider b, string message, Func<Collider, object> about) {
			foreach (MonoBehaviour m in a.gameObject.parts.OfType<MonoBehaviour> ().ToList ())
				Call (m, message, about (b));
			foreach (MonoBehaviour m in b.gameObject.parts.OfType<MonoBehaviour> ().ToList ())
				Call (m, message, about (a));
		}

		// Finds the message by name, private or public, with or without its one parameter; an
		// exception is written to the console and the frame goes on.
		static void Call (MonoBehaviour b, string message, object about) {
			MethodInfo m = b.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null || b.destroyed || !b.enabled)
				return;
			try {
				m.Invoke (b, m.GetParameters ().Length == 0 ? null : new[] { about });
			} catch (TargetInvocationException e) {
				Console.Error.WriteLine (b.GetType ().Name + "." + message + ": " + e.InnerException);
			}
		}

		// The nearest sphere along the ray within maxDistance, skipping one that holds the start.
		internal static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, bool triggers) {
			hit = default;
			bool found = false;
			Vector3 d = direction.normalized;
			foreach (Collider c in Colliders ().Where (c => triggers || !c.isTrigger)) {
				Vector3 toCentre = c.transform.position - origin;
				float r = Radius (c), along = Vector3.Dot (toCentre, d), aside = toCentre.sqrMagnitude - along * along;
				if (toCentre.sqrMagnitude <= r * r || along < 0 || aside > r * r)
					continue;
				float distance = along - MathF.Sqrt (r * r - aside);
				if (distance <= maxDistance && (!found || distance < hit.distance)) {
					found = true;
					hit.distance = distance;
					hit.point = origin + d * distance;
				}
			}
			return found;
		}
	}
}
