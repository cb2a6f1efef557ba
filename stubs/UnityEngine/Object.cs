// Stand-in for the Unity engine (not Unity's code): the scene's objects, components and scripts,
// with only the members that the game's scripts, the player and the tests call.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;

		public virtual string name { get; set; }

		public static implicit operator bool (Object o) {
			return o != null && !o.destroyed;
		}

		/// <summary>
		/// A new object with copies of the original's components (their fields copied), its tag and
		/// active state, at that position.
		/// </summary>
		public static Object Instantiate (GameObject original, Vector3 position, Quaternion rotation) {
			// The rotation argument is ignored and no child objects are copied, while Unity's
			// Instantiate applies the rotation and clones the whole hierarchy under the original.
			GameObject copy = new GameObject (original.name + "(Clone)");
			copy.tag = original.tag;
			foreach (Component c in original.components) {
				if (c is Transform) continue;
				Component n = copy.AddComponent (c.GetType ());
				for (Type t = c.GetType (); t != typeof (Component); t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						f.SetValue (n, f.GetValue (c));
					}
				}
			}
			copy.SetActive (original.activeSelf);
			copy.transform.position = position;
			return copy;
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component> ();
		private bool active = true;

		public string tag = "Untagged";

		public GameObject (string name) {
			this.name = name;
			AddComponent (typeof (Transform));
			Engine.objects.Add (this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }

		internal bool activeInHierarchy {
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value) {
			active = value;
		}

		public Component AddComponent (string className) {
			return AddComponent (Engine.FindType (className));
		}

		public T AddComponent<T> () where T : Component {
			return (T)AddComponent (typeof (T));
		}

		public Component AddComponent (Type type) {
			Component c = (Component)Activator.CreateInstance (type);
			c.owner = this;
			components.Add (c);
			if (c is MonoBehaviour) Engine.scripts.Add ((MonoBehaviour)c);
			return c;
		}

		public Component GetComponent (string className) {
			return GetComponent (Engine.FindType (className));
		}

		public T GetComponent<T> () where T : Component {
			return (T)GetComponent (typeof (T));
		}

		public Component GetComponent (Type type) {
			return components.Find (c => type.IsInstanceOfType (c));
		}

		public void SendMessage (string methodName) {
			Engine.Send (this, methodName, null, true);
		}

		public void SendMessage (string methodName, object value) {
			Engine.Send (this, methodName, new[] { value }, true);
		}

		public static GameObject Find (string name) {
			return Engine.objects.Find (o => o.name == name && o.activeInHierarchy);
		}

		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag) {
			return Engine.objects.Find (o => o.tag == tag && o.activeInHierarchy);
		}

		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return Engine.objects.FindAll (o => o.tag == tag && o.activeInHierarchy).ToArray ();
		}
	}

	public class Component : Object {
		internal GameObject owner;
		internal bool started;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }

		public AudioSource audio { get { return GetComponent<AudioSource> (); } }
		public Light light { get { return GetComponent<Light> (); } }
		public Animation animation { get { return GetComponent<Animation> (); } }
		public Collider collider { get { return GetComponent<Collider> (); } }

		public Component GetComponent (string className) { return owner.GetComponent (className); }
		public Component GetComponent (Type type) { return owner.GetComponent (type); }
		public T GetComponent<T> () where T : Component { return owner.GetComponent<T> (); }
		public void SendMessage (string methodName) { owner.SendMessage (methodName); }
		public void SendMessage (string methodName, object value) { owner.SendMessage (methodName, value); }
	}

	public class Behaviour : Component {
	}

	public class MonoBehaviour : Behaviour {
	}

	public class Transform : Component {
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Vector3 eulerAngles;
		public Transform parent;

		/// <summary>
		/// The parent's position is only added here, while in Unity the parent's rotation and scale
		/// also transform the local position.
		/// </summary>
		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public void Rotate (float x, float y, float z) {
			eulerAngles = eulerAngles + new Vector3 (x, y, z);
		}

		/// <summary>
		/// Yaw comes straight from Atan2, so it can be negative, while Unity reports eulerAngles
		/// between 0 and 360.
		/// </summary>
		public void LookAt (Vector3 point) {
			Vector3 d = point - position;
			float toDegrees = (float)(180 / Math.PI);
			eulerAngles = new Vector3 (-(float)Math.Atan2 (d.y, Math.Sqrt (d.x * d.x + d.z * d.z)) * toDegrees, (float)Math.Atan2 (d.x, d.z) * toDegrees, 0);
		}
	}
}
