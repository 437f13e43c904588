// Stand-in for the Unity engine: Transform (hierarchy, local and world placement).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Transform : Component, IEnumerable {
		private Vector3 localPos = Vector3.zero;
		private Quaternion localRot = Quaternion.identity;
		private Vector3 localScl = Vector3.one;
		internal Transform parentRaw;
		internal readonly List<Transform> children = new List<Transform>();

		internal Transform() { }

		internal void SetLocalRaw(Vector3 position, Quaternion rotation, Vector3 scale) {
			localPos = position;
			localRot = rotation;
			localScl = scale;
		}

		// Hangs this under a parent without keeping world placement or refreshing activation.
		internal void AttachRaw(Transform parent) {
			if (parentRaw != null) parentRaw.children.Remove(this);
			parentRaw = parent;
			if (parent != null) parent.children.Add(this);
		}

		public Transform parent {
			get { return parentRaw; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform parent) { SetParent(parent, true); }

		public void SetParent(Transform parent, bool worldPositionStays) {
			if (ReferenceEquals(parent, parentRaw)) return;
			if (parent != null && parent.IsChildOf(this)) {
				Debug.LogError("SetParent: " + name + " cannot be put under its own child " + parent.name);
				return;
			}
			Vector3 wp = position;
			Quaternion wr = rotation;
			Vector3 ws = lossyScale;
			AttachRaw(parent);
			if (worldPositionStays) {
				rotation = wr;
				localScl = parent == null ? ws : Divide(ws, parent.lossyScale);
				position = wp;
			}
			EngineHost.RefreshActivation(gameObject);
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		public Transform Find(string name) {
			if (name == null) return null;
			Transform current = this;
			foreach (string part in name.Split('/')) {
				Transform next = null;
				foreach (Transform child in current.children) {
					if (!child.gameObject.destroyed && child.name == part) { next = child; break; }
				}
				if (next == null) return null;
				current = next;
			}
			return current;
		}

		public Transform FindChild(string name) { return Find(name); }

		public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }

		public Transform root {
			get {
				Transform t = this;
				while (t.parentRaw != null) t = t.parentRaw;
				return t;
			}
		}

		public bool IsChildOf(Transform parent) {
			for (Transform t = this; t != null; t = t.parentRaw)
				if (ReferenceEquals(t, parent)) return true;
			return false;
		}

		public Vector3 localPosition {
			get { return localPos; }
			set { localPos = value; }
		}

		public Quaternion localRotation {
			get { return localRot; }
			set { localRot = value; }
		}

		public Vector3 localScale {
			get { return localScl; }
			set { localScl = value; }
		}

		public Vector3 position {
			get { return parentRaw == null ? localPos : parentRaw.TransformPoint(localPos); }
			set { localPos = parentRaw == null ? value : parentRaw.InverseTransformPoint(value); }
		}

		public Quaternion rotation {
			get { return parentRaw == null ? localRot : parentRaw.rotation * localRot; }
			set { localRot = parentRaw == null ? value : Quaternion.Inverse(parentRaw.rotation) * value; }
		}

		public Vector3 lossyScale {
			get { return parentRaw == null ? localScl : Vector3.Scale(parentRaw.lossyScale, localScl); }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 localEulerAngles {
			get { return localRot.eulerAngles; }
			set { localRot = Quaternion.Euler(value); }
		}

		public Vector3 forward {
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation(value); }
		}

		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 TransformPoint(Vector3 point) {
			return rotation * Vector3.Scale(lossyScale, point) + position;
		}

		public Vector3 InverseTransformPoint(Vector3 point) {
			return Divide(Quaternion.Inverse(rotation) * (point - position), lossyScale);
		}

		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

		public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }
		public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }

		public void LookAt(Vector3 worldPosition, Vector3 worldUp) {
			Vector3 dir = worldPosition - position;
			if (dir.sqrMagnitude < 1e-12f) return;
			rotation = Quaternion.LookRotation(dir, worldUp);
		}

		public void Rotate(Vector3 eulers) { localRot = localRot * Quaternion.Euler(eulers); }
		public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle)); }

		public void Translate(Vector3 translation) { position = position + TransformDirection(translation); }

		private static Vector3 Divide(Vector3 v, Vector3 s) {
			return new Vector3(s.x == 0f ? 0f : v.x / s.x, s.y == 0f ? 0f : v.y / s.y, s.z == 0f ? 0f : v.z / s.z);
		}
	}
}
