// Stand-in for the Unity engine: Camera projection, rays, box colliders and Physics.Raycast.
using System;

namespace UnityEngine {
	public class Camera : Behaviour {
		[SerializeField] private float fov = 60f;
		[SerializeField] private float near = 0.3f;
		[SerializeField] private float far = 1000f;
		[SerializeField] private bool ortho;

		public float fieldOfView { get { return fov; } set { fov = value; } }
		public float nearClipPlane { get { return near; } set { near = value; } }
		public float farClipPlane { get { return far; } set { far = value; } }
		public bool orthographic { get { return ortho; } set { ortho = value; } }
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public static Camera main {
			get {
				Camera fallback = null;
				foreach (Camera c in EngineHost.Live<Camera>()) {
					if (!c.enabled || !c.gameObject.activeInHierarchy) continue;
					if (c.gameObject.tag == "MainCamera") return c;
					if (fallback == null) fallback = c;
				}
				return fallback;
			}
		}

		private double TanHalfFov { get { return Math.Tan(fov * Math.PI / 360.0); } }

		public Ray ScreenPointToRay(Vector3 position) {
			double tan = TanHalfFov;
			double nx = position.x / Screen.width * 2.0 - 1.0;
			double ny = position.y / Screen.height * 2.0 - 1.0;
			Vector3 local = new Vector3((float)(nx * tan * aspect), (float)(ny * tan), 1f);
			Quaternion rot = transform.rotation;
			Vector3 origin = transform.position + rot * (local * near);
			return new Ray(origin, rot * local);
		}

		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			double tan = TanHalfFov;
			double depth = local.z;
			if (Math.Abs(depth) < 1e-9) depth = 1e-9;
			double nx = local.x / (depth * tan * aspect);
			double ny = local.y / (depth * tan);
			return new Vector3((float)((nx + 1.0) * 0.5 * Screen.width), (float)((ny + 1.0) * 0.5 * Screen.height), local.z);
		}
	}

	public struct Ray {
		private Vector3 rayOrigin;
		private Vector3 rayDirection;

		public Ray(Vector3 origin, Vector3 direction) {
			rayOrigin = origin;
			rayDirection = direction.normalized;
		}

		public Vector3 origin { get { return rayOrigin; } set { rayOrigin = value; } }
		public Vector3 direction { get { return rayDirection; } set { rayDirection = value.normalized; } }

		public Vector3 GetPoint(float distance) { return rayOrigin + rayDirection * distance; }

		public override string ToString() { return "Origin: " + rayOrigin + ", Dir: " + rayDirection; }
	}

	public struct RaycastHit {
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
	}

	public class Collider : Component {
		[SerializeField] private bool isEnabled = true;

		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
	}

	public class BoxCollider : Collider {
		[SerializeField] private Vector3 boxCenter = Vector3.zero;
		[SerializeField] private Vector3 boxSize = Vector3.one;

		public Vector3 center { get { return boxCenter; } set { boxCenter = value; } }
		public Vector3 size { get { return boxSize; } set { boxSize = value; } }

		// Distance along the ray to where it enters the box, or -1 (also when it starts inside).
		internal float Intersect(Vector3 origin, Vector3 dir) {
			Vector3 c = transform.position + boxCenter;
			Vector3 half = Vector3.Scale(boxSize, transform.lossyScale) * 0.5f;
			double tMin = double.NegativeInfinity, tMax = double.PositiveInfinity;
			float[] o = { origin.x, origin.y, origin.z };
			float[] d = { dir.x, dir.y, dir.z };
			float[] lo = { c.x - Math.Abs(half.x), c.y - Math.Abs(half.y), c.z - Math.Abs(half.z) };
			float[] hi = { c.x + Math.Abs(half.x), c.y + Math.Abs(half.y), c.z + Math.Abs(half.z) };
			for (int i = 0; i < 3; i++) {
				if (Math.Abs(d[i]) < 1e-12) {
					if (o[i] < lo[i] || o[i] > hi[i]) return -1f;
					continue;
				}
				double t1 = (lo[i] - o[i]) / (double)d[i];
				double t2 = (hi[i] - o[i]) / (double)d[i];
				if (t1 > t2) { double tmp = t1; t1 = t2; t2 = tmp; }
				if (t1 > tMin) tMin = t1;
				if (t2 < tMax) tMax = t2;
				if (tMin > tMax) return -1f;
			}
			if (tMin < 0) return -1f;
			return (float)tMin;
		}
	}

	public static class Physics {
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity) {
			hitInfo = new RaycastHit();
			Vector3 dir = direction.normalized;
			if (dir.sqrMagnitude < 0.5f) return false;
			BoxCollider best = null;
			float bestDistance = float.PositiveInfinity;
			foreach (BoxCollider box in EngineHost.Live<BoxCollider>()) {
				if (!box.enabled || !box.gameObject.activeInHierarchy) continue;
				float t = box.Intersect(origin, dir);
				if (t < 0f || t > maxDistance || t >= bestDistance) continue;
				best = box;
				bestDistance = t;
			}
			if (best == null) return false;
			hitInfo.collider = best;
			hitInfo.distance = bestDistance;
			hitInfo.point = origin + dir * bestDistance;
			return true;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity) {
			return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance);
		}
	}
}
