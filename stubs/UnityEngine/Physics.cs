// Stand-in for the Unity engine: box colliders, triggers (checked by Engine.Step), rays and Physics.Raycast.
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 size = Vector3.one;   // world size of the box, not scaled by the transform
		public Vector3 center;
		/// <summary>
		/// In this stub the box keeps its axis-aligned size whatever the rotation. Unity's bounds
		/// enclose the rotated box, and its raycasts test the box as it is oriented.
		/// </summary>
		public Bounds bounds => new Bounds(transform.position + transform.rotation * center, size);
	}
	public class BoxCollider : Collider { }

	public struct Ray
	{
		public Vector3 origin;
		Vector3 dir;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; dir = direction.normalized; }
		public Vector3 direction => dir;
		public override string ToString() => "Origin: " + origin + ", Dir: " + dir;
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
		public Transform transform => collider != null ? collider.transform : null;
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~4;

		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) =>
			Cast(ray.origin, ray.direction, out hit, maxDistance, layerMask);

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
					float t;
					if (Slab(col.bounds, o, d, out t) && t <= best)
					{
						best = t; found = true;
						hit = new RaycastHit { point = o + d * t, collider = col };
					}
				}
			}
			return found;
		}

		static bool Slab(Bounds b, Vector3 o, Vector3 d, out float t)
		{
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			Vector3 mn = b.min, mx = b.max;
			t = 0;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-9f)
				{
					if (o[i] < mn[i] || o[i] > mx[i]) return false;
					continue;
				}
				float t1 = (mn[i] - o[i]) / d[i], t2 = (mx[i] - o[i]) / d[i];
				if (t1 > t2) { var s = t1; t1 = t2; t2 = s; }
				if (t1 > tmin) tmin = t1;
				tmax = Math.Min(tmax, t2);
				if (tmin > tmax) return false;
			}
			if (tmin < 0) return false;
			t = tmin;
			return true;
		}
	}
}
