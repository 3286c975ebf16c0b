// Stand-in for the engine's 3D and 2D physics: box colliders as world-space boxes, bodies moved by gravity each fixed step, ray and sweep queries, and trigger and collision messages.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public class Collider2D : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 offset;
		public Vector2 size = Vector2.one;
	}

	public sealed class Collision
	{
		public readonly GameObject gameObject;
		internal Collision(GameObject gameObject) { this.gameObject = gameObject; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform { get { return collider.transform; } }
	}

	public enum ForceMode { Force, Impulse }
	public enum ForceMode2D { Force, Impulse }

	// Mass 1 and unit inertia; angular speed in radians per second.
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
		private Vector3 _spin;

		public void AddForce(Vector3 force, ForceMode mode) { velocity += mode == ForceMode.Impulse ? force : force * Time.fixedDeltaTime; }
		public void AddTorque(Vector3 torque) { _spin += torque * Time.fixedDeltaTime; }

		internal void Step(float dt)
		{
			if (isKinematic) return;
			velocity += Physics.gravity * dt;
			transform.position += velocity * dt;
			transform.rotation = Quaternion.AngleAxis(_spin.magnitude * dt * Mathf.Rad2Deg, _spin) * transform.rotation;
		}
	}

	// Mass 1 and unit inertia; angular speed in degrees per second.
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1;
		private float _spin;

		public void AddForce(Vector2 force, ForceMode2D mode) { velocity += mode == ForceMode2D.Impulse ? force : force * Time.fixedDeltaTime; }
		public void AddTorque(float torque, ForceMode2D mode) { _spin += (mode == ForceMode2D.Impulse ? torque : torque * Time.fixedDeltaTime) * Mathf.Rad2Deg; }

		internal void Step(float dt)
		{
			velocity += Physics2D.gravity * (gravityScale * dt);
			transform.position += (Vector3)(velocity * dt);
			transform.rotation = Quaternion.Euler(0, 0, _spin * dt) * transform.rotation;
		}
	}

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0, -9.81f);
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		private static HashSet<(Component, Component)> _touching = new HashSet<(Component, Component)>();

		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			// This stub casts only against enabled BoxColliders and takes no layer mask. A box
			// that contains the ray's origin is hit at distance 0, whereas the engine's Raycast
			// does not report a collider that its origin is inside.
			var hits = Cast(ray.origin, ray.direction, 0, Vector3.zero, float.PositiveInfinity);
			hit = hits.OrderBy(h => h.distance).FirstOrDefault();
			return hits.Length > 0;
		}

		public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance)
		{
			return Cast(origin, direction, radius, Vector3.zero, maxDistance);
		}

		public static RaycastHit[] CapsuleCastAll(Vector3 point1, Vector3 point2, float radius, Vector3 direction, float maxDistance)
		{
			return Cast(point1, direction, radius, point2 - point1, maxDistance);
		}

		// A sweep is a ray against each box grown by the radius and by the capsule's length.
		private static RaycastHit[] Cast(Vector3 origin, Vector3 direction, float radius, Vector3 length, float maxDistance)
		{
			var d = direction.normalized;
			var hits = new List<RaycastHit>();
			foreach (var c in Object.FindObjectsOfType<BoxCollider>().Where(c => c.enabled))
			{
				// Each box is taken as the axis-aligned bounds of its corners, so a rotated
				// BoxCollider is hit over a larger region than the oriented box the engine uses.
				// The sweep's grown box also has square corners where the engine's are rounded.
				var (min, max) = Box(c.transform, c.center, c.size);
				float near = 0, far = maxDistance;
				for (int i = 0; i < 3 && near <= far; i++)
				{
					float lo = min[i] - radius - Math.Max(length[i], 0), hi = max[i] + radius - Math.Min(length[i], 0);
					if (Math.Abs(d[i]) < 1e-9f)
					{
						if (origin[i] < lo || origin[i] > hi) near = float.PositiveInfinity;
						continue;
					}
					float a = (lo - origin[i]) / d[i], b = (hi - origin[i]) / d[i];
					near = Math.Max(near, Math.Min(a, b));
					far = Math.Min(far, Math.Max(a, b));
				}
				if (near <= far) hits.Add(new RaycastHit { collider = c, distance = near, point = origin + d * near });
			}
			return hits.ToArray();
		}

		// The world-space box around a local box: the bounds of its eight corners.
		private static (Vector3 min, Vector3 max) Box(Transform t, Vector3 center, Vector3 size)
		{
			var min = Vector3.one * float.MaxValue;
			var max = -min;
			for (int i = 0; i < 8; i++)
			{
				var p = t.TransformPoint(center + Vector3.Scale(size, new Vector3((i & 1) - 0.5f, (i >> 1 & 1) - 0.5f, (i >> 2) - 0.5f)));
				for (int k = 0; k < 3; k++)
				{
					min[k] = Math.Min(min[k], p[k]);
					max[k] = Math.Max(max[k], p[k]);
				}
			}
			return (min, max);
		}

		#pragma warning disable CA2255 // the stand-in is the engine: its hooks start with it
		[ModuleInitializer]
		internal static void Hook()
		{
			Host.FixedTicked += Step;
			Host.Resetting += () => _touching.Clear();
		}

		private static void Step()
		{
			foreach (var body in Object.FindObjectsOfType<Rigidbody>()) body.Step(Time.fixedDeltaTime);
			foreach (var body in Object.FindObjectsOfType<Rigidbody2D>()) body.Step(Time.fixedDeltaTime);

			// 2D boxes ignore z, and every 2D overlap is a trigger (the only 2D message the game handles).
			var boxes = Object.FindObjectsOfType<BoxCollider>().Where(c => c.enabled).Select(c => (c: (Component)c, flat: false, box: Box(c.transform, c.center, c.size)))
				.Concat(Object.FindObjectsOfType<BoxCollider2D>().Where(c => c.enabled).Select(c => (c: (Component)c, flat: true, box: Box(c.transform, c.offset, c.size))))
				.OrderBy(e => e.c.GetInstanceID()).ToList();
			var now = new HashSet<(Component, Component)>();
			for (int i = 0; i < boxes.Count; i++)
			{
				for (int j = i + 1; j < boxes.Count; j++)
				{
					var (a, b) = (boxes[i], boxes[j]);
					// Messages go to any two overlapping enabled boxes, even when neither has a
					// Rigidbody. The engine sends trigger and collision messages only when at
					// least one collider of the pair has a Rigidbody.
					if (a.flat == b.flat && Enumerable.Range(0, a.flat ? 2 : 3).All(k => a.box.min[k] <= b.box.max[k] && b.box.min[k] <= a.box.max[k])) now.Add((a.c, b.c));
				}
			}
			var previous = _touching;
			_touching = now;
			foreach (var pair in now.Where(p => !previous.Contains(p)).ToList()) Send(pair.Item1, pair.Item2, "Enter");
			// A collider switched off or gone leaves without a message, as in the engine.
			foreach (var pair in previous.Where(p => !now.Contains(p) && boxes.Any(e => e.c == p.Item1) && boxes.Any(e => e.c == p.Item2)).ToList()) Send(pair.Item1, pair.Item2, "Exit");
		}

		private static void Send(Component a, Component b, string phase)
		{
			if (a is Collider2D)
			{
				a.SendMessage("OnTrigger" + phase + "2D", b, SendMessageOptions.DontRequireReceiver);
				b.SendMessage("OnTrigger" + phase + "2D", a, SendMessageOptions.DontRequireReceiver);
			}
			else if (((Collider)a).isTrigger || ((Collider)b).isTrigger)
			{
				a.SendMessage("OnTrigger" + phase, b, SendMessageOptions.DontRequireReceiver);
				b.SendMessage("OnTrigger" + phase, a, SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				a.SendMessage("OnCollision" + phase, new Collision(b.gameObject), SendMessageOptions.DontRequireReceiver);
				b.SendMessage("OnCollision" + phase, new Collision(a.gameObject), SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
