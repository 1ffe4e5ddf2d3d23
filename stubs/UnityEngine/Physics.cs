// Stand-in for the Unity engine (UnityEngine), which is not on this machine: colliders as
// axis-aligned boxes, rigidbodies that move by their velocities, trigger messages, raycasts and an
// orthographic camera. Only the members that the game's scripts and the example call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Bounds
	{
		public Vector3 center, extents;

		public Bounds (Vector3 center, Vector3 size)
		{
			this.center = center;
			extents = new Vector3 (Math.Abs (size.x), Math.Abs (size.y), Math.Abs (size.z)) * 0.5f;
		}

		public bool Intersects (Bounds b)
		{
			for (int i = 0; i < 3; i++)
				if (Math.Abs (center [i] - b.center [i]) > extents [i] + b.extents [i])
					return false;
			return true;
		}

		public bool IntersectRay (Ray ray, out float distance)
		{
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++) {
				float o = ray.origin [i], d = ray.direction [i], lo = center [i] - extents [i], hi = center [i] + extents [i];
				if (d == 0) {
					if (o < lo || o > hi)
						far = float.NegativeInfinity;
					continue;
				}
				near = Math.Max (near, Math.Min ((lo - o) / d, (hi - o) / d));
				far = Math.Min (far, Math.Max ((lo - o) / d, (hi - o) / d));
			}
			distance = Math.Max (near, 0);
			return near <= far && far >= 0;
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray (Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;

		public Transform transform => collider.transform;
	}

	public abstract class Collider : Component
	{
		public bool enabled = true;
		public Vector3 center;

		public abstract Bounds bounds { get; }

		protected Bounds Around (Vector3 size) => new Bounds (transform.position + Vector3.Scale (transform.lossyScale, center), Vector3.Scale (transform.lossyScale, size));
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;

		public override Bounds bounds => Around (size);
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;

		public override Bounds bounds => Around (Vector3.one * (radius * 2));
	}

	public class CapsuleCollider : Collider
	{
		public float radius = 0.5f, height = 2;
		public int direction = 1;

		public override Bounds bounds {
			get {
				Vector3 size = Vector3.one * (radius * 2);
				size = new Vector3 (direction == 0 ? Math.Max (height, size.x) : size.x, direction == 1 ? Math.Max (height, size.y) : size.y, direction == 2 ? Math.Max (height, size.z) : size.z);
				return Around (size);
			}
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		/// <summary>Radians a second about each axis.</summary>
		public Vector3 angularVelocity;
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)> ();

		/// <summary>
		/// A ray starting inside a box hits it at distance 0 here; Unity's raycasts do not detect
		/// colliders that contain the origin.
		/// </summary>
		public static bool Raycast (Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit { distance = float.PositiveInfinity };
			foreach (Collider c in Engine.Active<Collider> ())
				if (c.bounds.IntersectRay (ray, out float d) && d < hitInfo.distance)
					hitInfo = new RaycastHit { collider = c, distance = d };
			return hitInfo.collider != null;
		}

		/// <summary>
		/// Moves rigidbodies, then sends OnTriggerEnter to both objects of each pair of colliders that
		/// has begun to overlap, and OnTriggerExit where a pair has parted. A collider that is gone or
		/// turned off leaves its pairs without a message.
		/// </summary>
		internal static void Simulate (float deltaTime)
		{
			// Velocities move objects with no gravity or collision response here; a Unity
			// Rigidbody falls under gravity by default.
			foreach (Rigidbody r in Engine.Active<Rigidbody> ()) {
				r.transform.position += r.velocity * deltaTime;
				r.transform.eulerAngles += r.angularVelocity * (Mathf.Rad2Deg * deltaTime);
			}
			List<Collider> cols = Engine.Active<Collider> ();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)> ();
			List<(Collider, Collider)> entered = new List<(Collider, Collider)> ();
			Bounds[] bounds = cols.ConvertAll (c => c.bounds).ToArray ();
			// Every overlapping pair from different objects gets trigger messages here; Unity
			// sends them only when one collider is a trigger and a rigidbody is involved.
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++)
					if (cols [i].gameObject != cols [j].gameObject && bounds [i].Intersects (bounds [j])) {
						now.Add ((cols [i], cols [j]));
						if (!touching.Contains ((cols [i], cols [j])))
							entered.Add ((cols [i], cols [j]));
					}
			HashSet<Collider> live = new HashSet<Collider> (cols);
			List<(Collider, Collider)> parted = new List<(Collider, Collider)> ();
			foreach ((Collider, Collider) p in touching)
				if (!now.Contains (p) && live.Contains (p.Item1) && live.Contains (p.Item2))
					parted.Add (p);
			touching = now;
			foreach ((Collider a, Collider b) in entered)
				Trigger ("OnTriggerEnter", a, b);
			foreach ((Collider a, Collider b) in parted)
				Trigger ("OnTriggerExit", a, b);
		}

		static void Trigger (string message, Collider a, Collider b)
		{
			foreach ((Collider self, Collider other) in new[] { (a, b), (b, a) })
				foreach (MonoBehaviour m in self.gameObject.GetComponents<MonoBehaviour> ())
					Engine.Send (m, message, other);
		}
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public static Camera main {
			get {
				GameObject g = GameObject.FindGameObjectWithTag ("MainCamera");
				return g ? g.GetComponent<Camera> () : null;
			}
		}

		/// <summary>Screen pixels to the world: x and y across the view, z the depth along the camera's forward.</summary>
		public Vector3 ScreenToWorldPoint (Vector3 position)
		{
			float h = orthographicSize, w = h * Screen.width / Screen.height;
			Vector3 local = new Vector3 ((position.x / Screen.width * 2 - 1) * w, (position.y / Screen.height * 2 - 1) * h, position.z);
			return transform.position + transform.rotation * local;
		}

		public Ray ScreenPointToRay (Vector3 position) => new Ray (ScreenToWorldPoint (new Vector3 (position.x, position.y, 0)), transform.forward);
	}
}
