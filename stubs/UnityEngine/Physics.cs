// Stand-in for the Unity engine (headless, no rendering or sound): rays against axis-aligned boxes, and simple rigidbodies.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Ray
	{
		private Vector3 m_Origin;
		private Vector3 m_Direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			m_Origin = origin;
			m_Direction = direction.normalized;
		}

		public Vector3 origin { get { return m_Origin; } }
		public Vector3 direction { get { return m_Direction; } }
	}

	public struct RaycastHit
	{
		public Transform transform;
		public BoxCollider collider;
		public Vector3 point;
		public float distance;
	}

	public static class Physics
	{
		private static Vector3 s_Gravity = new Vector3(0f, -9.81f, 0f);

		public static Vector3 gravity { get { return s_Gravity; } set { s_Gravity = value; } }

		public static RaycastHit[] RaycastAll(Ray ray)
		{
			var hits = new List<RaycastHit>();
			Vector3 o = ray.origin, d = ray.direction;
			foreach (Component c in Engine.s_Components)
			{
				BoxCollider box = c as BoxCollider;
				if ((object)box == null || box.m_Destroyed || !box.enabled || !box.m_GameObject.m_ActiveInHierarchy)
					continue;
				// Only BoxColliders can be hit, and each box is tested as axis-aligned in world
				// space, which ignores the transform's rotation; Unity's box colliders turn with
				// their transform.
				Vector3 centre = box.transform.TransformPoint(box.center);
				Vector3 e = Vector3.Scale(box.size, box.transform.lossyScale) * 0.5f;
				// Because near starts at 0, a ray that starts inside a box hits it at distance 0,
				// with the point at the origin; Unity skips colliders that contain the ray's
				// origin.
				float near = 0f, far = float.PositiveInfinity;
				if (Slab(o.x, d.x, centre.x, Math.Abs(e.x), ref near, ref far)
					&& Slab(o.y, d.y, centre.y, Math.Abs(e.y), ref near, ref far)
					&& Slab(o.z, d.z, centre.z, Math.Abs(e.z), ref near, ref far))
				{
					RaycastHit hit = new RaycastHit();
					hit.transform = box.transform;
					hit.collider = box;
					hit.distance = near;
					hit.point = o + d * near;
					hits.Add(hit);
				}
			}
			// Hits are sorted nearest first here, while Unity's RaycastAll returns them in no
			// guaranteed order.
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits.ToArray();
		}

		// Narrows [near, far] to where the ray is within one pair of the box's faces.
		private static bool Slab(float o, float d, float centre, float extent, ref float near, ref float far)
		{
			float min = centre - extent, max = centre + extent;
			if (Math.Abs(d) < 1e-8f)
				return o >= min && o <= max;
			float t0 = (min - o) / d, t1 = (max - o) / d;
			if (t0 > t1)
			{
				float t = t0;
				t0 = t1;
				t1 = t;
			}
			near = Math.Max(near, t0);
			far = Math.Min(far, t1);
			return near <= far;
		}

		internal static void Step(float dt)
		{
			foreach (Component c in Engine.s_Components)
			{
				Rigidbody r = c as Rigidbody;
				if ((object)r == null || r.m_Destroyed)
					continue;
				if (r.m_GameObject.m_ActiveInHierarchy)
				{
					r.m_Velocity += (r.m_Force / r.m_Mass + (r.m_UseGravity ? gravity : Vector3.zero)) * dt;
					r.transform.position += r.m_Velocity * dt;
				}
				r.m_Force = Vector3.zero;
			}
		}
	}

	public class BoxCollider : Component
	{
		private Vector3 m_Center;
		private Vector3 m_Size = Vector3.one;
		private bool m_Enabled = true;

		public Vector3 center { get { return m_Center; } set { m_Center = value; } }
		public Vector3 size { get { return m_Size; } set { m_Size = value; } }
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

		internal override void CopyFrom(Component source, Dictionary<Object, Object> map)
		{
			BoxCollider b = (BoxCollider)source;
			m_Center = b.m_Center;
			m_Size = b.m_Size;
			m_Enabled = b.m_Enabled;
		}
	}

	public class Rigidbody : Component
	{
		internal float m_Mass = 1f;
		internal bool m_UseGravity = true;
		internal Vector3 m_Velocity;
		internal Vector3 m_Force;

		public float mass { get { return m_Mass; } set { m_Mass = value; } }
		public bool useGravity { get { return m_UseGravity; } set { m_UseGravity = value; } }
		public Vector3 velocity { get { return m_Velocity; } set { m_Velocity = value; } }

		public void AddForce(Vector3 force)
		{
			m_Force += force;
		}

		public void AddForce(float x, float y, float z)
		{
			m_Force += new Vector3(x, y, z);
		}

		internal override void CopyFrom(Component source, Dictionary<Object, Object> map)
		{
			Rigidbody r = (Rigidbody)source;
			m_Mass = r.m_Mass;
			m_UseGravity = r.m_UseGravity;
		}
	}
}
