// A plain stand-in for the Unity engine: scene objects, their components and the scripts' base class.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destroyed;

		public static GameObject Instantiate(GameObject original) {
			var copy = new GameObject(original.name + "(Clone)", original.tag);
			copy.SetActive(original.activeSelf);
			copy.components.Clear();
			foreach (var c in original.components) {
				var part = c.Copy();
				part.gameObject = copy;
				copy.components.Add(part);
			}
			copy.transform = copy.GetComponent<Transform>();
			return copy;
		}

		/// <summary>Removes the object at the end of the frame.</summary>
		public static void Destroy(Object obj) {
			Engine.doomed.Add(obj);
		}

		// A destroyed object compares equal to null, as in the engine.
		public static bool operator ==(Object a, Object b) {
			bool aGone = ReferenceEquals(a, null) || a.destroyed, bGone = ReferenceEquals(b, null) || b.destroyed;
			return aGone || bGone ? aGone && bGone : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object obj) { return obj != null; }
		public override bool Equals(object obj) { return base.Equals(obj); }
		public override int GetHashCode() { return base.GetHashCode(); }
	}

	public class GameObject : Object {
		public string tag;
		public Transform transform;
		internal List<Component> components = new List<Component>();

		/// <summary>A prefab stays outside the scene: it is never updated nor found, only copied.</summary>
		public GameObject(string name, string tag = "Untagged", bool prefab = false) {
			this.name = name;
			this.tag = tag;
			transform = AddComponent<Transform>();
			if (!prefab) Engine.objects.Add(this);
		}

		public bool activeSelf { get; private set; } = true;
		public GameObject gameObject { get { return this; } }
		public void SetActive(bool value) { activeSelf = value; }

		public T AddComponent<T>() where T : Component, new() {
			var c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}
		public T GetComponent<T>() where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>Calls the method, public or private, on each script of the object.</summary>
		public void SendMessage(string methodName, object value = null) {
			// When no script has the method, this stub does nothing, while Unity's SendMessage by
			// default reports an error for a missing receiver.
			foreach (var b in components.OfType<MonoBehaviour>().ToList()) b.Call(methodName, value);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Engine.objects.Where(o => o.activeSelf && o.tag == tag).ToArray();
		}
		public static GameObject Find(string name) {
			return Engine.objects.FirstOrDefault(o => o.activeSelf && o.name == name);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		internal Component Copy() { return (Component)MemberwiseClone(); }
	}

	public class MonoBehaviour : Component {
		internal bool started;

		internal void Call(string method, object arg = null) {
			var m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { arg }, null);
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		/// <summary>
		/// Unity's one-argument Translate moves in the object's own space, so rotation turns the
		/// move; this stub adds the vector in world space and ignores rotation.
		/// </summary>
		public void Translate(Vector3 translation) { position = position + translation; }
	}
}
