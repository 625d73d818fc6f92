// A plain stand-in for the Unity engine: input, the camera's ray, boxes, rigidbodies and their collisions.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	/// <summary>The host sets a click or a touch for one frame; the frame clears it.</summary>
	public static class Input {
		public static Vector3 mousePosition;
		public static bool mouseDown;
		public static Touch[] touches = new Touch[0];
		public static int touchCount { get { return touches.Length; } }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		internal static void Clear() {
			mouseDown = false;
			touches = new Touch[0];
		}
	}

	public enum TouchPhase { Began }

	public struct Touch {
		public TouchPhase phase;
		public Vector2 position;
	}

	public struct Ray {
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit {
		public Vector3 point;
		public Transform transform;
	}

	public class Camera : Component {
		public static Camera main {
			get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}
		/// <summary>One screen unit is one world unit; the ray points to +z.</summary>
		public Ray ScreenPointToRay(Vector3 position) {
			return new Ray(transform.position + new Vector3(position.x, position.y, 0), new Vector3(0, 0, 1));
		}
	}

	/// <summary>The object's box: its position plus and minus half its localScale.</summary>
	public class BoxCollider : Component {
		internal float Min(int axis) { return At(transform.position, axis) - At(transform.localScale, axis) / 2; }
		internal float Max(int axis) { return At(transform.position, axis) + At(transform.localScale, axis) / 2; }
		internal static float At(Vector3 v, int axis) { return axis == 0 ? v.x : axis == 1 ? v.y : v.z; }
	}

	public enum ForceMode { Force }

	public class Rigidbody : Component {
		public Vector3 velocity;
		/// <summary>The force of one fixed step of 0.02 s on a mass of 1.</summary>
		public void AddForce(Vector3 force, ForceMode mode) { velocity = velocity + force * 0.02f; }
	}

	public class Collision {
		public GameObject gameObject;
	}

	public static class Physics {
		static HashSet<(GameObject, GameObject)> touching = new HashSet<(GameObject, GameObject)>();

		/// <summary>The nearest box that the ray enters within maxDistance; a box it starts in is not met.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit();
			float nearest = maxDistance;
			foreach (var box in Boxes()) {
				float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
				for (int axis = 0; axis < 3; axis++) {
					float o = BoxCollider.At(ray.origin, axis), d = BoxCollider.At(ray.direction, axis);
					if (d == 0) {
						if (o <= box.Min(axis) || o >= box.Max(axis)) exit = float.NegativeInfinity;
						continue;
					}
					float t1 = (box.Min(axis) - o) / d, t2 = (box.Max(axis) - o) / d;
					enter = System.Math.Max(enter, System.Math.Min(t1, t2));
					exit = System.Math.Min(exit, System.Math.Max(t1, t2));
				}
				if (enter >= 0 && enter <= exit && enter <= nearest) {
					nearest = enter;
					hitInfo.point = ray.origin + ray.direction * enter;
					hitInfo.transform = box.transform;
				}
			}
			return hitInfo.transform != null;
		}

		/// <summary>Moves the rigidbodies, then calls OnCollisionEnter on both sides of each pair of boxes,
		/// one of them with a rigidbody, that overlap now and did not on the frame before.</summary>
		internal static void Step(float deltaTime) {
			foreach (var body in Engine.objects.Select(o => o.GetComponent<Rigidbody>()).Where(b => b != null && b.gameObject.activeSelf))
				body.transform.position = body.transform.position + body.velocity * deltaTime;
			var boxes = Boxes().Where(b => !Engine.doomed.Contains(b.gameObject)).ToList();
			var now = new HashSet<(GameObject, GameObject)>();
			var entered = new List<(GameObject, GameObject)>();
			for (int i = 0; i < boxes.Count; i++) {
				for (int j = i + 1; j < boxes.Count; j++) {
					GameObject a = boxes[i].gameObject, b = boxes[j].gameObject;
					if ((a.GetComponent<Rigidbody>() == null && b.GetComponent<Rigidbody>() == null) || !Overlap(boxes[i], boxes[j])) continue;
					now.Add((a, b));
					if (!touching.Contains((a, b))) entered.Add((a, b));
				}
			}
			touching = now;
			foreach (var (a, b) in entered) {
				a.SendMessage("OnCollisionEnter", new Collision { gameObject = b });
				b.SendMessage("OnCollisionEnter", new Collision { gameObject = a });
			}
		}

		static IEnumerable<BoxCollider> Boxes() {
			return Engine.objects.Where(o => o.activeSelf).Select(o => o.GetComponent<BoxCollider>()).Where(b => b != null).ToList();
		}

		static bool Overlap(BoxCollider a, BoxCollider b) {
			return Enumerable.Range(0, 3).All(axis => a.Min(axis) < b.Max(axis) && b.Min(axis) < a.Max(axis));
		}
	}
}
