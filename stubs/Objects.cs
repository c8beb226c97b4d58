// Stand-in for Unity's object model (not the engine): objects, game objects, components and transforms.
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		public static implicit operator bool (Object o) { return (object) o != null && !o.destroyed; }

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			// Only GameObjects can be copied here, and the copy keeps the original name; Unity can
			// also copy from a component and appends (Clone) to the name.
			GameObject g = ((GameObject) original).clone (null);
			g.transform.position = position;
			g.transform.rotation = rotation;
			return g;
		}

		/// <summary>
		/// Any Object other than a GameObject fails this cast; Unity's Destroy can also remove a
		/// single component.
		/// </summary>
		public static void Destroy (Object obj) { Host.dying.Add ((GameObject) obj); }
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal bool active = true;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Host.scene.Add (this);
		}

		internal bool live { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.live); } }

		public static GameObject Find (string name) { return Host.scene.Find (g => g.name == name && g.live); }
		public static GameObject[] FindGameObjectsWithTag (string tag) { return Host.scene.FindAll (g => g.tag == tag && g.live).ToArray (); }

		public T GetComponent<T> () where T : Component { return (T) components.Find (c => c is T); }

		/// <summary>
		/// No Awake or OnEnable runs here; Unity calls them at once on the new component.
		/// </summary>
		public T AddComponent<T> () where T : Component, new () {
			T c = new T ();
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public void SetActive (bool value) { active = value; }

		internal GameObject clone (Transform parent) {
			GameObject g = new GameObject (name) { tag = tag, active = active };
			g.transform.localPosition = transform.localPosition;
			g.transform.localRotation = transform.localRotation;
			g.transform.localScale = transform.localScale;
			g.transform.attach (parent);
			foreach (Component c in components) {
				if (!(c is Transform)) {
					g.components.Add (c.copy (g));
				}
			}
			foreach (Transform t in transform.children) {
				t.gameObject.clone (g.transform);
			}
			return g;
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T> (); }

		internal Component copy (GameObject g) {
			Component c = (Component) MemberwiseClone ();
			c.gameObject = g;
			return c;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
		internal bool started;
	}

	public class MonoBehaviour : Behaviour {
		public void Invoke (string methodName, float time) { Host.invokes.Add ((this, methodName, Time.time + time)); }
	}

	public class Transform : Component {
		internal Transform parent;
		internal List<Transform> children = new List<Transform> ();
		internal Vector3 localPosition;
		internal Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3 (1, 1, 1);

		public Vector3 position {
			// localScale is ignored here, while Unity scales child offsets by the parent's scale.
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : parent.InverseTransformPoint (value); }
		}

		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : parent.rotation.inverse * value; }
		}

		public Vector3 localEulerAngles {
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler (value); }
		}

		public Vector3 forward { get { return rotation * new Vector3 (0, 0, 1); } }

		public Transform Find (string name) { return children.Find (t => t.gameObject.name == name); }

		public void SetParent (Transform p) {
			Vector3 worldPosition = position;
			Quaternion worldRotation = rotation;
			attach (p);
			position = worldPosition;
			rotation = worldRotation;
		}

		internal void attach (Transform p) {
			parent?.children.Remove (this);
			parent = p;
			p?.children.Add (this);
		}

		public void LookAt (Vector3 worldPosition) { rotation = Quaternion.LookRotation (worldPosition - position); }
		public void Rotate (float xAngle, float yAngle, float zAngle) { localRotation = localRotation * Quaternion.Euler (new Vector3 (xAngle, yAngle, zAngle)); }
		public Vector3 InverseTransformPoint (Vector3 worldPosition) { return rotation.inverse * (worldPosition - position); }
	}
}
