// Stand-in for the Unity engine's scene objects: Object, GameObject, Component, Behaviour,
// MonoBehaviour and Transform. Live objects sit in Host's one scene.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;

		static bool Gone (Object o) => (object) o == null || o.destroyed;

		// A destroyed Object compares equal to null.
		public static bool operator == (Object a, Object b) => Gone (a) ? Gone (b) : (object) a == b;
		public static bool operator != (Object a, Object b) => !(a == b);

		/// <summary>
		/// The original is cast to GameObject, so passing a component throws here, unlike Unity,
		/// which copies the component's object and returns the copied component.
		/// </summary>
		public static Object Instantiate (Object original) => ((GameObject) original).Clone ();

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject clone = ((GameObject) original).Clone ();
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone;
		}

		public static void Destroy (Object obj, float t = 0) => Host.Destroy (obj, t);
	}

	public class GameObject : Object {
		public string name;
		public string tag = "Untagged";
		internal readonly List<Component> parts = new List<Component> ();

		public GameObject (string name, params Type[] components) {
			this.name = name;
			parts.Add (new Transform { gameObject = this });
			Host.scene.Add (this);
			foreach (Type t in components)
				AddComponent (t);
		}

		public Transform transform => (Transform) parts[0];
		public GameObject gameObject => this;

		public Component AddComponent (Type type) {
			Component c = (Component) Activator.CreateInstance (type);
			c.gameObject = this;
			parts.Add (c);
			return c;
		}

		public T AddComponent<T> () where T : Component => (T) AddComponent (typeof (T));
		public T GetComponent<T> () => parts.OfType<T> ().FirstOrDefault ();

		public T GetComponentInParent<T> () {
			for (Transform t = transform; (object) t != null; t = t.parent)
				if (t.gameObject.GetComponent<T> () is T found)
					return found;
			return default;
		}

		public T[] GetComponentsInChildren<T> () {
			return parts.OfType<T> ().Concat (transform.children.SelectMany (c => c.gameObject.GetComponentsInChildren<T> ())).ToArray ();
		}

		public static GameObject Find (string name) => Host.scene.Find (g => g.name == name);
		public static GameObject FindGameObjectWithTag (string tag) => Host.scene.Find (g => g.tag == tag);
		public static GameObject[] FindGameObjectsWithTag (string tag) => Host.scene.FindAll (g => g.tag == tag).ToArray ();

		// A copy with its children and each component's field values; it joins the scene.
		internal GameObject Clone () {
			GameObject copy = new GameObject (name) { tag = tag };
			copy.transform.position = transform.position;
			copy.transform.rotation = transform.rotation;
			copy.transform.localScale = transform.localScale;
			foreach (Component c in parts.Skip (1))
				copy.parts.Add (c.CopyTo (copy));
			foreach (Transform child in transform.children)
				child.gameObject.Clone ().transform.parent = copy.transform;
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();

		internal Component CopyTo (GameObject owner) {
			// A shallow copy: fields that point into the prefab, such as one of its children,
			// still point there, unlike Unity, which redirects such references to the matching
			// parts of the copy.
			Component c = (Component) MemberwiseClone ();
			c.gameObject = owner;
			return c;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
	}

	// Holds world position and rotation; children move and turn with their parent.
	public class Transform : Component {
		Vector3 pos;
		Quaternion rot = Quaternion.identity;
		Transform par;
		internal readonly List<Transform> children = new List<Transform> ();
		/// <summary>
		/// Children do not take on their parent's scale here, unlike Unity, where a parent's scale
		/// also sizes its children.
		/// </summary>
		public Vector3 localScale = new Vector3 (1, 1, 1);

		public Vector3 position {
			get => pos;
			set {
				Vector3 move = value - pos;
				pos = value;
				foreach (Transform c in children)
					c.position += move;
			}
		}

		public Quaternion rotation {
			get => rot;
			set {
				Quaternion turn = value * rot.inverse;
				rot = value;
				foreach (Transform c in children) {
					c.position = pos + turn * (c.pos - pos);
					c.rotation = turn * c.rot;
				}
			}
		}

		public Transform parent {
			get => par;
			set {
				par?.children.Remove (this);
				par = value;
				par?.children.Add (this);
			}
		}

		public Vector3 eulerAngles => rot.eulerAngles;
		public Vector3 up => rot * new Vector3 (0, 1, 0);
		public Vector3 forward => rot * new Vector3 (0, 0, 1);
		public Vector3 right => rot * new Vector3 (1, 0, 0);
		public void LookAt (Vector3 target) => rotation = Quaternion.LookRotation (target - pos);
		public void Translate (float x, float y, float z) => position += rot * new Vector3 (x, y, z);
		public void Rotate (float x, float y, float z) => rotation = rot * Quaternion.Euler (x, y, z);
		public Transform FindChild (string name) => children.Find (c => c.gameObject.name == name);
	}
}
