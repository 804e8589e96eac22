// Stand-in for the Unity engine (UnityEngine): colliders, raycasts (exact, against oriented boxes); trigger overlaps are run by StandIn.Engine.
using StandIn;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;
		public bool enabled = true;

		internal bool Live => !m_Destroyed && enabled && !m_GameObject.m_Template && m_GameObject.activeInHierarchy;

		internal virtual bool WorldBounds(out Vector3 min, out Vector3 max)
		{
			min = max = Vector3.zero;
			return false;
		}

		// Distance along a unit direction to the first entry into the collider; a ray starting inside misses.
		internal virtual bool Ray(Vector3 origin, Vector3 direction, out float distance)
		{
			// A collider type without its own Ray override is never hit here, unlike Unity, where
			// every collider shape takes raycasts.
			distance = 0f;
			return false;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override bool WorldBounds(out Vector3 min, out Vector3 max)
		{
			Matrix4x4 m = transform.localToWorldMatrix;
			min = Vector3.one * float.MaxValue;
			max = -min;
			for (int i = 0; i < 8; i++)
			{
				Vector3 corner = center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) == 0 ? -1f : 1f, (i & 2) == 0 ? -1f : 1f, (i & 4) == 0 ? -1f : 1f));
				Vector3 p = m.MultiplyPoint3x4(corner);
				min = Vector3.Min(min, p);
				max = Vector3.Max(max, p);
			}
			return true;
		}

		internal override bool Ray(Vector3 origin, Vector3 direction, out float distance)
		{
			Matrix4x4 inv = transform.localToWorldMatrix.inverse;
			Vector3 o = inv.MultiplyPoint3x4(origin), d = inv.MultiplyVector(direction);
			float t0 = float.NegativeInfinity, t1 = float.PositiveInfinity;
			distance = 0f;
			for (int a = 0; a < 3; a++)
			{
				float half = System.Math.Abs(size[a]) * 0.5f, lo = center[a] - half, hi = center[a] + half;
				if (System.Math.Abs(d[a]) < 1e-9f)
				{
					if (o[a] < lo || o[a] > hi)
						return false;
					continue;
				}
				float u = (lo - o[a]) / d[a], v = (hi - o[a]) / d[a];
				t0 = System.Math.Max(t0, System.Math.Min(u, v));
				t1 = System.Math.Min(t1, System.Math.Max(u, v));
				if (t0 > t1)
					return false;
			}
			distance = t0;
			return t0 >= 0f;
		}
	}

	public struct RaycastHit
	{
		internal Collider m_Collider;
		internal Vector3 m_Point;
		internal float m_Distance;

		public Collider collider => m_Collider;
		public Vector3 point => m_Point;
		public float distance => m_Distance;
		public Transform transform => m_Collider != null ? m_Collider.transform : null;
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = -5;

		// Nearest hit among active enabled colliders whose layer is in layerMask (triggers included, as Unity's default).
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = new RaycastHit();
			Vector3 dir = direction.normalized;
			if (dir.sqrMagnitude == 0f)
				return false;
			foreach (Component c in Engine.s_Components.ToArray())
			{
				if (c is Collider col && col.Live && (layerMask & (1 << col.m_GameObject.layer)) != 0 && col.Ray(origin, dir, out float t)
					&& t <= maxDistance && (hitInfo.m_Collider == null || t < hitInfo.m_Distance))
				{
					hitInfo.m_Collider = col;
					hitInfo.m_Distance = t;
					hitInfo.m_Point = origin + dir * t;
				}
			}
			return hitInfo.m_Collider != null;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return Raycast(origin, direction, out RaycastHit hit, maxDistance, layerMask);
		}
	}
}
