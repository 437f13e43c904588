// Stand-in for the Unity engine: Camera projection, rays, box colliders and Physics.Raycast.
using System;

namespace UnityEngine {
	// A perspective camera with its near plane at 0.3: ScreenPointToRay and WorldToScreenPoint are inverses.
	public class Camera : Component {
		public float fieldOfView { get; set; } = 60f;

		static float Aspect { get { return (float)Screen.width / Screen.height; } }

		public Ray ScreenPointToRay(Vector3 position) {
			double tan = Math.Tan(fieldOfView * Math.PI / 360.0);
			Vector3 local = new Vector3((float)((position.x / Screen.width * 2.0 - 1.0) * tan * Aspect),
				(float)((position.y / Screen.height * 2.0 - 1.0) * tan), 1f);
			Quaternion rot = transform.rotation;
			return new Ray(transform.position + rot * (local * 0.3f), rot * local);
		}

		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			double tan = Math.Tan(fieldOfView * Math.PI / 360.0), depth = Math.Abs(local.z) < 1e-9 ? 1e-9 : local.z;
			return new Vector3((float)((local.x / (depth * tan * Aspect) + 1.0) * 0.5 * Screen.width),
				(float)((local.y / (depth * tan) + 1.0) * 0.5 * Screen.height), local.z);
		}
	}

	public struct Ray {
		public Ray(Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = direction.normalized;
		}

		public Vector3 origin { get; }
		public Vector3 direction { get; }
	}

	public struct RaycastHit {
		public Transform transform { get; internal set; }
	}

	// A box around its object's position, aligned with the world axes.
	public class BoxCollider : Component {
		public Vector3 size { get; set; } = new Vector3(1f, 1f, 1f);

		// Distance along the ray to where it enters the box, or -1 (also when it starts inside).
		internal float Intersect(Vector3 origin, Vector3 dir) {
			Vector3 c = transform.position, half = Vector3.Scale(size, transform.lossyScale) * 0.5f;
			float[] o = { origin.x, origin.y, origin.z }, d = { dir.x, dir.y, dir.z };
			float[] m = { c.x, c.y, c.z }, h = { Math.Abs(half.x), Math.Abs(half.y), Math.Abs(half.z) };
			double near = double.NegativeInfinity, far = double.PositiveInfinity;
			for (int i = 0; i < 3; i++) {
				float lo = m[i] - h[i], hi = m[i] + h[i];
				if (Math.Abs(d[i]) < 1e-12) {
					if (o[i] < lo || o[i] > hi) return -1f;
					continue;
				}
				double t1 = (lo - o[i]) / (double)d[i], t2 = (hi - o[i]) / (double)d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
				if (near > far) return -1f;
			}
			return near < 0 ? -1f : (float)near;
		}
	}

	public static class Physics {
		// The nearest box collider of an active object along the ray.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity) {
			hitInfo = new RaycastHit();
			Vector3 dir = direction.normalized;
			float best = float.PositiveInfinity;
			foreach (Component c in EngineHost.components) {
				if (!(c is BoxCollider box) || box.destroyed || !box.gameObject.activeInHierarchy) continue;
				float t = box.Intersect(origin, dir);
				if (t < 0f || t > maxDistance || t >= best) continue;
				best = t;
				hitInfo.transform = box.transform;
			}
			return hitInfo.transform != null;
		}
	}
}
