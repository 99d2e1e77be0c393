// Stand-in for Unity's physics (ForceMode, Rigidbody, Collider, BoxCollider, Collision, Ray,
// RaycastHit, Physics): plain 2D box physics in x/y written from the game's calls, not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public enum ForceMode {
		Impulse
	}

	/// <summary>
	/// Mass 1: an impulse adds to the velocity as it is.
	/// </summary>
	public class Rigidbody : Component {
		public Vector3 velocity;
		public bool useGravity = true;

		public void AddForce(Vector3 f, ForceMode mode) {
			velocity = velocity + f;
		}

		internal void Integrate(float dt) {
			if (useGravity) {
				velocity = velocity + Physics.gravity * dt;
			}
			transform.position = transform.position + velocity * dt;
		}
	}

	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;

		internal virtual Vector3 Size {
			get { return Vector3.zero; }
		}
	}

	/// <summary>
	/// An axis-aligned box of the given size around the object's position.
	/// </summary>
	public class BoxCollider : Collider {
		public Vector3 size = Vector3.one;

		internal override Vector3 Size {
			get { return size; }
		}
	}

	public class Collision {
		public GameObject gameObject;
	}

	public struct Ray {
		public Vector3 origin;

		public Ray(Vector3 origin) {
			this.origin = origin;
		}
	}

	public struct RaycastHit {
		public Collider collider;

		public Transform transform {
			get { return collider == null ? null : collider.transform; }
		}
	}

	public static class Physics {
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		private static float TOUCH = 0.01f;

		/// <summary>
		/// Orthographic: the nearest collider whose box holds the ray's x/y.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) {
			hitInfo = new RaycastHit();
			foreach (Collider c in Colliders()) {
				Vector3 p = c.transform.position;
				Vector3 half = c.Size / 2f;
				bool inside = Math.Abs(ray.origin.x - p.x) <= half.x && Math.Abs(ray.origin.y - p.y) <= half.y;
				if (inside && (hitInfo.collider == null || p.z < hitInfo.collider.transform.position.z)) {
					hitInfo.collider = c;
				}
			}
			return hitInfo.collider != null;
		}

		private static List<Collider> Colliders() {
			return Engine.Live<Collider>().FindAll(c => c.enabled);
		}

		/// <summary>
		/// Moves the bodies, then reports new overlaps: OnTriggerEnter when either is a
		/// trigger, else OnCollisionEnter, with the body pushed out along the shallower axis.
		/// </summary>
		internal static void Step(float dt) {
			foreach (Rigidbody rb in Engine.Live<Rigidbody>()) {
				rb.Integrate(dt);
			}
			List<Collider> colliders = Colliders();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					Pair(colliders[i], colliders[j]);
				}
			}
		}

		private static void Pair(Collider a, Collider b) {
			Rigidbody ra = Body(a);
			Rigidbody rb = Body(b);
			if (ra == null && rb == null) {
				return;
			}
			(Collider, Collider) key = (a, b);
			Vector3 d = b.transform.position - a.transform.position;
			float ox = (a.Size.x + b.Size.x) / 2f - Math.Abs(d.x);
			float oy = (a.Size.y + b.Size.y) / 2f - Math.Abs(d.y);
			bool overlap = ox > 0 && oy > 0;
			bool touch = ox > -TOUCH && oy > -TOUCH;
			if (a.isTrigger || b.isTrigger) {
				if (!overlap) {
					Engine.contacts.Remove(key);
				} else if (Engine.contacts.Add(key)) {
					Engine.Send(a.gameObject, "OnTriggerEnter", new object[] { b });
					Engine.Send(b.gameObject, "OnTriggerEnter", new object[] { a });
				}
				return;
			}
			if (!touch) {
				Engine.contacts.Remove(key);
				return;
			}
			if (overlap) {
				if (ra != null) {
					PushOut(ra, d * -1f, ox, oy);
				} else {
					PushOut(rb, d, ox, oy);
				}
			}
			if (Engine.contacts.Add(key)) {
				Engine.Send(a.gameObject, "OnCollisionEnter", new object[] { new Collision { gameObject = b.gameObject } });
				Engine.Send(b.gameObject, "OnCollisionEnter", new object[] { new Collision { gameObject = a.gameObject } });
			}
		}

		private static Rigidbody Body(Collider c) {
			return c.GetComponent<Rigidbody>();
		}

		/// <summary>
		/// away: from the other box towards this body.
		/// </summary>
		private static void PushOut(Rigidbody body, Vector3 away, float ox, float oy) {
			Vector3 v = body.velocity;
			if (ox < oy) {
				float dir = away.x >= 0 ? 1 : -1;
				body.transform.position = body.transform.position + new Vector3(dir * ox, 0, 0);
				if (v.x * dir < 0) {
					v.x = 0;
				}
			} else {
				float dir = away.y >= 0 ? 1 : -1;
				body.transform.position = body.transform.position + new Vector3(0, dir * oy, 0);
				if (v.y * dir < 0) {
					v.y = 0;
				}
			}
			body.velocity = v;
		}
	}
}
