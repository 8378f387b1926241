// Stand-in for Unity's physics (namespace UnityEngine), kept plain: bodies fall and take forces,
// box colliders send trigger and collision messages when a body's centre enters them, and rays
// find the nearest box. There are no solid collisions and no bounces.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public static class Physics {
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) {
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (BoxCollider box in Boxes()) {
				float distance;
				if (box.Crosses(ray, out distance) && (!found || distance < hitInfo.distance)) {
					found = true;
					hitInfo.collider = box;
					hitInfo.distance = distance;
					hitInfo.point = ray.origin + ray.direction * distance;
				}
			}
			return found;
		}

		/// <summary>
		/// Moves each body over the time step, then tells it which boxes its centre entered or
		/// left: OnTriggerEnter and OnTriggerExit for triggers, OnCollisionEnter for the others.
		/// </summary>
		internal static void Step(float deltaTime) {
			List<BoxCollider> boxes = Boxes();
			foreach (GameObject go in GameObject.scene.ToArray()) {
				Rigidbody body = go.rigidbody;
				if (body == null || !go.activeInHierarchy) {
					continue;
				}
				body.Move(deltaTime);
				foreach (BoxCollider box in boxes) {
					bool inside = box.gameObject != go && box.Contains(go.transform.position);
					if (inside && body.inside.Add(box)) {
						if (box.isTrigger) {
							FrameRunner.Send(go, "OnTriggerEnter", box);
						} else {
							Collision collision = new Collision();
							collision.gameObject = box.gameObject;
							collision.relativeVelocity = body.velocity;
							FrameRunner.Send(go, "OnCollisionEnter", collision);
						}
					} else if (!inside && body.inside.Remove(box) && box.isTrigger) {
						FrameRunner.Send(go, "OnTriggerExit", box);
					}
				}
			}
		}

		private static List<BoxCollider> Boxes() {
			List<BoxCollider> boxes = new List<BoxCollider>();
			foreach (GameObject go in GameObject.scene) {
				BoxCollider box = go.GetComponent<BoxCollider>();
				if (box != null && box.enabled && go.activeInHierarchy) {
					boxes.Add(box);
				}
			}
			return boxes;
		}
	}

	public class Rigidbody : Component {
		internal HashSet<Collider> inside = new HashSet<Collider>();
		private Vector3 force;
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool useGravity = true;

		/// <summary>
		/// The force acts over the next physics step; the body's mass is 1.
		/// </summary>
		public void AddForce(Vector3 force) {
			this.force += force;
		}

		internal void Move(float deltaTime) {
			Vector3 acceleration = useGravity ? force + Physics.gravity : force;
			velocity += acceleration * deltaTime;
			transform.position += velocity * deltaTime;
			force = Vector3.zero;
		}
	}

	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;
	}

	/// <summary>
	/// An axis-aligned box of the given size around the object's position plus center.
	/// </summary>
	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);

		internal bool Contains(Vector3 point) {
			Vector3 d = point - transform.position - center;
			return Math.Abs(d.x) <= size.x / 2 && Math.Abs(d.y) <= size.y / 2 && Math.Abs(d.z) <= size.z / 2;
		}

		internal bool Crosses(Ray ray, out float distance) {
			Vector3 min = transform.position + center - size / 2;
			Vector3 max = transform.position + center + size / 2;
			float near = 0;
			float far = float.MaxValue;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z };
			float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { min.x, min.y, min.z };
			float[] hi = { max.x, max.y, max.z };
			for (int i = 0; i < 3; i++) {
				if (Math.Abs(d[i]) < 1e-9f) {
					if (o[i] < lo[i] || o[i] > hi[i]) {
						distance = 0;
						return false;
					}
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i];
				float t2 = (hi[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			distance = near;
			return near <= far;
		}
	}

	public struct Ray {
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit {
		public Collider collider;
		public Vector3 point;
		public float distance;
	}

	public class Collision {
		public GameObject gameObject;
		public Vector3 relativeVelocity;
	}
}
