// Stand-in for Unity's physics (UnityEngine): point bodies that fall under gravity, and boxes
// that are triggers or solid floors. No shapes, friction, bounce or spin.
using System.Linq;

namespace UnityEngine {
	public enum ForceMode {
		Impulse = 1
	}

	public static class Physics {
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		// A body that enters a box is told so; one that enters a solid box rests there until code
		// moves it out.
		internal static void Step(float dt) {
			var colliders = PlayerLoop.Live().Select(o => o.GetComponent<Collider>()).Where(c => c != null).ToArray();
			foreach (var go in PlayerLoop.Live()) {
				var body = go.GetComponent<Rigidbody>();
				var from = go.transform.position;
				if (body == null || body.isKinematic || colliders.Any(c => !c.isTrigger && c.Contains(from)))
					continue;
				body.velocity += gravity * dt;
				var to = go.transform.position = from + body.velocity * dt;
				foreach (var c in colliders)
					if (c.gameObject != go && go.activeSelf && c.Contains(to) && !c.Contains(from)) {
						if (c.isTrigger) {
							go.SendMessage("OnTriggerEnter", c);
						} else {
							body.velocity = Vector3.zero;
							go.SendMessage("OnCollisionEnter", new Collision { collider = c });
						}
					}
			}
		}
	}

	public class Rigidbody : Component {
		public bool isKinematic;
		public Vector3 velocity;

		public void AddTorque(float x, float y, float z, ForceMode mode) {
		}
	}

	public class Collider : Component {
		public bool isTrigger;
		// host: an axis-aligned box centred on the object
		public Vector3 size;

		internal bool Contains(Vector3 point) {
			var d = point - transform.position;
			return Mathf.Abs(d.x) <= size.x / 2 && Mathf.Abs(d.y) <= size.y / 2 && Mathf.Abs(d.z) <= size.z / 2;
		}
	}

	public class Collision {
		public Collider collider;
	}
}
