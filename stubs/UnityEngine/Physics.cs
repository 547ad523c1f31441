// Stand-in for the Unity engine: box colliders, triggers (checked by Engine.Step), rays and Physics.Raycast.
using System;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 size = Vector3.one;   // world size of the box, not scaled by the transform
		public Vector3 center;
		public Bounds bounds => new Bounds(transform.position + transform.rotation * center, size);
		public Rigidbody attachedRigidbody => GetComponent<Rigidbody>();
	}
	public class BoxCollider : Collider { }
	public class SphereCollider : Collider { public float radius = 0.5f; }
	public class CapsuleCollider : Collider { public float radius = 0.5f, height = 2f; }
	public class MeshCollider : Collider { }

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1, drag, angularDrag = 0.05f;
		public bool isKinematic, useGravity = true;
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { velocity += mode == ForceMode.VelocityChange || mode == ForceMode.Impulse ? force / (mode == ForceMode.Impulse ? mass : 1) : force * Time.deltaTime / (mode == ForceMode.Force ? mass : 1); }
		public void MovePosition(Vector3 p) => transform.position = p;
		public void MoveRotation(Quaternion r) => transform.rotation = r;
	}

	public struct Ray
	{
		public Vector3 origin;
		Vector3 dir;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; dir = direction.normalized; }
		public Vector3 direction { get => dir; set => dir = value.normalized; }
		public Vector3 GetPoint(float distance) => origin + dir * distance;
		public override string ToString() => "Origin: " + origin + ", Dir: " + dir;
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Transform transform => collider != null ? collider.transform : null;
		public Rigidbody rigidbody => collider != null ? collider.attachedRigidbody : null;
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~4, AllLayers = -1, IgnoreRaycastLayer = 4;
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) =>
			Cast(ray.origin, ray.direction, out hit, maxDistance, layerMask);
		public static bool Raycast(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) =>
			Cast(ray.origin, ray.direction, out _, maxDistance, layerMask);
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) =>
			Cast(origin, direction.normalized, out hit, maxDistance, layerMask);
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) =>
			Cast(origin, direction.normalized, out _, maxDistance, layerMask);

		// Nearest enabled collider on an active object that the ray enters (boxes containing the origin are skipped).
		static bool Cast(Vector3 o, Vector3 d, out RaycastHit hit, float maxDistance, int layerMask)
		{
			hit = default;
			float best = maxDistance;
			bool found = false;
			foreach (var g in Engine.all.ToArray())
			{
				if (!g.Live || ((1 << g.layer) & layerMask) == 0) continue;
				foreach (var c in g.components)
				{
					if (!(c is Collider col) || !col.enabled) continue;
					float t; Vector3 n;
					if (Slab(col.bounds, o, d, out t, out n) && t <= best)
					{
						best = t; found = true;
						hit = new RaycastHit { point = o + d * t, normal = n, distance = t, collider = col };
					}
				}
			}
			return found;
		}

		static bool Slab(Bounds b, Vector3 o, Vector3 d, out float t, out Vector3 normal)
		{
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			Vector3 mn = b.min, mx = b.max;
			normal = Vector3.zero; t = 0;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-9f)
				{
					if (o[i] < mn[i] || o[i] > mx[i]) return false;
					continue;
				}
				float t1 = (mn[i] - o[i]) / d[i], t2 = (mx[i] - o[i]) / d[i];
				if (t1 > t2) { var s = t1; t1 = t2; t2 = s; }
				if (t1 > tmin) { tmin = t1; normal = Vector3.zero; normal[i] = d[i] > 0 ? -1 : 1; }
				tmax = Math.Min(tmax, t2);
				if (tmin > tmax) return false;
			}
			if (tmin < 0) return false;
			t = tmin;
			return true;
		}
	}
}
