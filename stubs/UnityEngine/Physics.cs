// Stand-in for the Unity engine: input set by the host, orthographic cameras and ray/sphere/capsule casts against collider boxes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public partial struct Touch
	{
		public int fingerId { get; set; }
		public TouchPhase phase { get; set; }
		public Vector2 position { get; set; }
	}

	public partial class Input
	{
		private static Touch[] _touches = new Touch[0];

		public static Vector3 mousePosition { get; private set; }
		public static int touchCount { get { return _touches.Length; } }
		public static Touch[] touches { get { return (Touch[])_touches.Clone(); } }

		public static Touch GetTouch(int index) { return _touches[index]; }
		/// <summary>
		/// Button 0 follows the first touch set by the host, and other buttons are always false;
		/// Unity reads the real mouse.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && _touches.Length > 0 && _touches[0].phase != TouchPhase.Ended && _touches[0].phase != TouchPhase.Canceled; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && _touches.Length > 0 && _touches[0].phase == TouchPhase.Began; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && _touches.Length > 0 && _touches[0].phase == TouchPhase.Ended; }

		internal static void SetTouch(Vector2 position, TouchPhase phase)
		{
			Touch t = new Touch();
			t.fingerId = 0;
			t.phase = phase;
			t.position = position;
			_touches = new Touch[] { t };
			mousePosition = new Vector3(position.x, position.y, 0f);
		}

		internal static void Clear() { _touches = new Touch[0]; }
	}

	public partial class Collider : Component
	{
		private bool _enabled = true;

		public bool enabled { get { return _enabled; } set { _enabled = value; } }

		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public partial class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; }

		public BoxCollider() { size = Vector3.one; }

		public override Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				// Rotation is not applied, so a rotated box keeps its unrotated extents, whereas
				// Unity's bounds enclose the rotated box.
				Vector3 worldSize = Vector3.Scale(size, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
				return new Bounds(transform.TransformPoint(center), worldSize);
			}
		}
	}

	public partial class SphereCollider : Collider
	{
		public float radius { get; set; }

		public SphereCollider() { radius = 0.5f; }

		public override Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
				return new Bounds(transform.position, new Vector3(r, r, r) * 2f);
			}
		}
	}

	public partial class Collision { }

	public partial struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public float distance { get; internal set; }
	}

	public partial class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) { return Raycast(origin, direction, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers); }

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			RaycastHit[] hits = Cast(origin, origin, 0f, direction, maxDistance, layerMask);
			hitInfo = hits.Length > 0 ? hits[0] : default(RaycastHit);
			return hits.Length > 0;
		}

		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance, int layermask) { return Cast(origin, origin, 0f, direction, maxDistance, layermask); }

		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			RaycastHit[] hits = Cast(origin, origin, radius, direction, maxDistance, layerMask);
			hitInfo = hits.Length > 0 ? hits[0] : default(RaycastHit);
			return hits.Length > 0;
		}

		public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance) { return Cast(origin, origin, radius, direction, maxDistance, DefaultRaycastLayers); }
		public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance, int layerMask) { return Cast(origin, origin, radius, direction, maxDistance, layerMask); }
		public static RaycastHit[] CapsuleCastAll(Vector3 point1, Vector3 point2, float radius, Vector3 direction, float maxDistance) { return Cast(point1, point2, radius, direction, maxDistance, DefaultRaycastLayers); }

		// Sweeps the segment point1-point2, grown by radius, along direction against each enabled collider's world box.
		private static RaycastHit[] Cast(Vector3 point1, Vector3 point2, float radius, Vector3 direction, float maxDistance, int layerMask)
		{
			Vector3 dir = direction.normalized;
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Object o in Engine.FindObjects(typeof(Collider)))
			{
				Collider c = (Collider)o;
				if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				// Each collider is tested as an axis-aligned box, so spheres are cast against and
				// hit like cubes, unlike Unity's shape-exact queries.
				Bounds b = c.bounds;
				Vector3 grow = new Vector3(radius, radius, radius) + new Vector3(Math.Abs(point2.x - point1.x), Math.Abs(point2.y - point1.y), Math.Abs(point2.z - point1.z)) * 0.5f;
				b = new Bounds(b.center, b.size + grow * 2f);
				float t;
				// A cast that starts inside a box hits it at distance 0 here; Unity's casts do not
				// report colliders they start inside.
				if (Intersect((point1 + point2) * 0.5f, dir, b, out t) && t <= maxDistance)
				{
					RaycastHit h = new RaycastHit();
					h.collider = c;
					h.distance = t;
					hits.Add(h);
				}
			}
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits.ToArray();
		}

		private static bool Intersect(Vector3 origin, Vector3 dir, Bounds b, out float t)
		{
			float tMin = 0f, tMax = float.PositiveInfinity;
			Vector3 min = b.min, max = b.max;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(dir[i]) < 1e-8f)
				{
					if (origin[i] < min[i] || origin[i] > max[i]) { t = 0f; return false; }
					continue;
				}
				float t1 = (min[i] - origin[i]) / dir[i];
				float t2 = (max[i] - origin[i]) / dir[i];
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				tMin = Math.Max(tMin, t1);
				tMax = Math.Min(tMax, t2);
				if (tMin > tMax) { t = 0f; return false; }
			}
			t = tMin;
			return true;
		}
	}

	public partial class Camera : Behaviour
	{
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; }
		public float depth { get; set; }
		public int cullingMask { get; set; }
		public Rect rect { get; set; }
		/// <summary>
		/// This stub fixes the value at 1000 and gives no setter; Unity lets it be set.
		/// </summary>
		public float farClipPlane { get { return 1000f; } }

		public Camera()
		{
			// Unity cameras start in perspective; these start orthographic, and the projection
			// methods below use orthographic math even when this is set to false.
			orthographic = true;
			orthographicSize = 5f;
			cullingMask = -1;
			rect = new Rect(0f, 0f, 1f, 1f);
		}

		public static Camera main
		{
			get
			{
				foreach (Object o in Engine.FindObjects(typeof(Camera)))
				{
					Camera c = (Camera)o;
					if (c.enabled && c.CompareTag("MainCamera")) return c;
				}
				return null;
			}
		}

		public static Camera[] allCameras
		{
			get
			{
				List<Camera> list = new List<Camera>();
				foreach (Object o in Engine.FindObjects(typeof(Camera))) if (((Camera)o).enabled) list.Add((Camera)o);
				list.Sort((a, b) => b.depth.CompareTo(a.depth));
				return list.ToArray();
			}
		}

		public float aspect { get { return pixelWidth / pixelHeight; } }
		public float pixelWidth { get { return Screen.width * rect.width; } }
		public float pixelHeight { get { return Screen.height * rect.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float u = (position.x - Screen.width * rect.x) / pixelWidth - 0.5f;
			float v = (position.y - Screen.height * rect.y) / pixelHeight - 0.5f;
			Vector3 local = new Vector3(u * 2f * orthographicSize * aspect, v * 2f * orthographicSize, position.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float u = local.x / (2f * orthographicSize * aspect) + 0.5f;
			float v = local.y / (2f * orthographicSize) + 0.5f;
			return new Vector3(Screen.width * rect.x + u * pixelWidth, Screen.height * rect.y + v * pixelHeight, local.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0f)), transform.forward);
		}
	}
}
