// Stand-in for Unity 4's physics, kept plain: rigidbodies move by gravity and the forces applied
// to them (no rotation, no contact response); box colliders lie along the world axes; raycasts;
// trigger and collision messages when colliders begin or stop overlapping.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	[Flags]
	public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8 }

	public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }

	public class Rigidbody : Component
	{
		internal Vector3 force;

		public float mass { get; set; } = 1;
		public Vector3 velocity { get; set; }
		public Vector3 centerOfMass { get; set; }
		public RigidbodyConstraints constraints { get; set; }
		public RigidbodyInterpolation interpolation { get; set; }
		public bool useGravity { get; set; } = true;

		/// <summary>Rotation is not simulated, so every point moves with the body.</summary>
		public Vector3 GetPointVelocity(Vector3 worldPoint) { return velocity; }

		/// <summary>
		/// The position is ignored, so no torque arises; Unity would also turn the body when the
		/// point is off its centre of mass.
		/// </summary>
		public void AddForceAtPosition(Vector3 force, Vector3 position) { this.force += force; }
	}

	public class Collider : Component
	{
		static int count;
		internal int id = ++count;

		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }

		internal bool live { get { return enabled && gameObject.activeInHierarchy; } }
		/// <summary>
		/// A collider other than BoxCollider is a point here, so the strict comparisons in Overlaps
		/// never find it touching anything.
		/// </summary>
		internal virtual Vector3 min { get { return transform.position; } }
		internal virtual Vector3 max { get { return transform.position; } }

		internal bool Holds(Vector3 p)
		{
			return p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y && p.z >= min.z && p.z <= max.z;
		}

		internal bool Overlaps(Collider o)
		{
			return min.x < o.max.x && o.min.x < max.x && min.y < o.max.y && o.min.y < max.y && min.z < o.max.z && o.min.z < max.z;
		}

		/// <summary>The object that receives this collider's messages: its rigidbody's, else its own.</summary>
		internal GameObject body
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.rigidbody != null) return t.gameObject;
				return gameObject;
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;

		Vector3 middle { get { return transform.position + transform.rotation * center; } }
		/// <summary>
		/// Size stays along the world axes; rotation moves only the centre and scale is ignored,
		/// unlike Unity.
		/// </summary>
		internal override Vector3 min { get { return middle - size / 2; } }
		internal override Vector3 max { get { return middle + size / 2; } }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public static class Physics
	{
		static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
		internal static HashSet<Tuple<Collider, Collider>> contacts = new HashSet<Tuple<Collider, Collider>>();

		static List<Collider> Live()
		{
			return Engine.objects.SelectMany(g => g.components.OfType<Collider>()).Where(c => c.live).ToList();
		}

		/// <summary>The nearest enabled, solid collider along the ray, skipping one that holds the origin.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = maxDistance;
			foreach (Collider c in Live())
			{
				// Triggers are skipped, whereas in Unity 4 raycasts hit triggers unless
				// Physics.raycastsHitTriggers is off.
				if (c.isTrigger || c.Holds(origin)) continue;
				float near = 0, far = float.MaxValue;
				float[] o = { origin.x, origin.y, origin.z }, dir = { d.x, d.y, d.z };
				float[] lo = { c.min.x, c.min.y, c.min.z }, hi = { c.max.x, c.max.y, c.max.z };
				for (int i = 0; i < 3 && near <= far; i++)
				{
					if (Math.Abs(dir[i]) < 1e-9f)
					{
						if (o[i] < lo[i] || o[i] > hi[i]) near = float.MaxValue;
						continue;
					}
					float t1 = (lo[i] - o[i]) / dir[i], t2 = (hi[i] - o[i]) / dir[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near <= far && near <= best && (hitInfo.collider == null || near < best))
				{
					best = near;
					hitInfo = new RaycastHit { point = origin + d * near, distance = near, collider = c };
				}
			}
			return hitInfo.collider != null;
		}

		/// <summary>One fixed step: move the bodies, then send the messages of overlaps begun or ended.</summary>
		internal static void Simulate(float dt)
		{
			List<Rigidbody> bodies = Engine.objects.Where(g => g.activeInHierarchy)
				.Select(g => g.rigidbody).Where(r => r != null).ToList();
			foreach (Rigidbody rb in bodies)
			{
				Vector3 v = rb.velocity + ((rb.useGravity ? gravity : Vector3.zero) + rb.force / rb.mass) * dt;
				rb.force = Vector3.zero;
				if ((rb.constraints & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0;
				if ((rb.constraints & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0;
				if ((rb.constraints & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0;
				rb.velocity = v;
				rb.transform.position += v * dt;
			}

			List<Collider> all = Live();
			HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
			foreach (Collider a in all)
			{
				if (a.body.rigidbody == null) continue;
				foreach (Collider b in all)
					if (b.body != a.body && a.Overlaps(b))
						now.Add(a.id < b.id ? Tuple.Create(a, b) : Tuple.Create(b, a));
			}
			foreach (Tuple<Collider, Collider> p in now.Where(p => !contacts.Contains(p)).ToList())
				Send(p, "Enter");
			foreach (Tuple<Collider, Collider> p in contacts.Where(p => !now.Contains(p)).ToList())
				Send(p, "Exit");
			contacts = now;
		}

		static void Send(Tuple<Collider, Collider> p, string phase)
		{
			Collider a = p.Item1, b = p.Item2;
			if (a.gameObject.destroyed || b.gameObject.destroyed) return;
			// Solid pairs get only OnCollisionEnter; Unity also sends OnCollisionExit, and neither
			// kind receives a Stay message here.
			if (a.isTrigger || b.isTrigger)
			{
				a.body.SendMessage("OnTrigger" + phase, b);
				b.body.SendMessage("OnTrigger" + phase, a);
			}
			else if (phase == "Enter")
			{
				a.body.SendMessage("OnCollisionEnter", new Collision { gameObject = b.gameObject });
				b.body.SendMessage("OnCollisionEnter", new Collision { gameObject = a.gameObject });
			}
		}
	}
}
