// Stand-in for the Unity engine: Object, GameObject, Component, Behaviour, MonoBehaviour, coroutine types, attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine {
	public class Object {
		private string objectName = string.Empty;
		internal bool destroyed;

		public virtual string name {
			get { return objectName; }
			set { objectName = value; }
		}

		internal static bool IsDead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		public static implicit operator bool(Object o) { return !IsDead(o); }

		public static bool operator ==(Object a, Object b) {
			bool aDead = IsDead(a), bDead = IsDead(b);
			if (aDead || bDead) return aDead && bDead;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object other) {
			if (other == null) return IsDead(this);
			Object o = other as Object;
			return !ReferenceEquals(o, null) && this == o;
		}

		public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }

		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static Object Instantiate(Object original) {
			if (IsDead(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			return Cloner.Clone(original, false, Vector3.zero, Quaternion.identity);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			if (IsDead(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			return Cloner.Clone(original, true, position, rotation);
		}

		public static T Instantiate<T>(T original) where T : Object {
			return (T)Instantiate((Object)original);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
			return (T)Instantiate((Object)original, position, rotation);
		}

		public static void Destroy(Object obj) {
			EngineHost.DestroyNow(obj);
		}

		public static void Destroy(Object obj, float t) {
			if (t <= 0f) EngineHost.DestroyNow(obj);
			else EngineHost.DestroyLater(obj, t);
		}

		public static void DontDestroyOnLoad(Object target) { }
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true;
		private readonly Transform ownTransform;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) {
			this.name = name;
			tag = "Untagged";
			ownTransform = new Transform();
			ownTransform.gameObject = this;
			components.Add(ownTransform);
			EngineHost.RegisterObject(this);
			EngineHost.RegisterComponent(ownTransform);
		}

		public Transform transform { get { return ownTransform; } }
		public GameObject gameObject { get { return this; } }
		public string tag { get; set; }

		public bool activeSelf { get { return activeSelfFlag; } }

		public bool activeInHierarchy {
			get {
				if (destroyed) return false;
				for (Transform t = ownTransform; t != null; t = t.parentRaw)
					if (!t.gameObject.activeSelfFlag) return false;
				return true;
			}
		}

		public void SetActive(bool value) {
			if (activeSelfFlag == value || destroyed) return;
			activeSelfFlag = value;
			EngineHost.RefreshActivation(this);
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType) {
			if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
				throw new ArgumentException("AddComponent needs a concrete Component type, not " + componentType);
			if (componentType == typeof(Transform)) return ownTransform;
			Component c = (Component)Activator.CreateInstance(componentType, true);
			Attach(c);
			if (activeInHierarchy) EngineHost.Awaken(c);
			return c;
		}

		internal void Attach(Component c) {
			c.gameObject = this;
			components.Add(c);
			EngineHost.RegisterComponent(c);
		}

		public T GetComponent<T>() {
			foreach (Component c in components)
				if (!c.destroyed && c is T) return (T)(object)c;
			return default(T);
		}

		public Component GetComponent(Type type) {
			foreach (Component c in components)
				if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}

		public Component GetComponent(string type) {
			foreach (Component c in components)
				if (!c.destroyed && c.GetType().Name == type) return c;
			return null;
		}

		public Component[] GetComponents(Type type) {
			List<Component> found = new List<Component>();
			foreach (Component c in components)
				if (!c.destroyed && type.IsInstanceOfType(c)) found.Add(c);
			return found.ToArray();
		}

		public T GetComponentInChildren<T>(bool includeInactive = false) {
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
			List<T> found = new List<T>();
			CollectInChildren(this, includeInactive, found);
			return found.ToArray();
		}

		private static void CollectInChildren<T>(GameObject go, bool includeInactive, List<T> found) {
			if (go.destroyed) return;
			if (!includeInactive && !go.activeInHierarchy) return;
			foreach (Component c in go.components)
				if (!c.destroyed && c is T) found.Add((T)(object)c);
			foreach (Transform child in go.ownTransform.children)
				CollectInChildren(child.gameObject, includeInactive, found);
		}

		public static GameObject Find(string name) {
			if (name == null) return null;
			string first = name, rest = null;
			int slash = name.IndexOf('/');
			if (slash >= 0) {
				first = name.Substring(0, slash);
				rest = name.Substring(slash + 1);
			}
			foreach (GameObject go in EngineHost.Objects) {
				if (go.name != first || !go.activeInHierarchy) continue;
				if (rest == null) return go;
				if (go.transform.parentRaw != null) continue;
				Transform t = go.transform.Find(rest);
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}
	}

	public class Component : Object {
		internal GameObject owner;
		internal bool awoken;

		public GameObject gameObject {
			get { return owner; }
			internal set { owner = value; }
		}

		public Transform transform { get { return owner == null ? null : owner.transform; } }

		public override string name {
			get { return owner == null ? base.name : owner.name; }
			set { if (owner == null) base.name = value; else owner.name = value; }
		}

		public string tag {
			get { return owner.tag; }
			set { owner.tag = value; }
		}

		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public Component GetComponent(Type type) { return owner.GetComponent(type); }
		public Component GetComponent(string type) { return owner.GetComponent(type); }
		public Component[] GetComponents(Type type) { return owner.GetComponents(type); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return owner.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return owner.GetComponentsInChildren<T>(includeInactive); }

		// Called once when the component first sits on an active object.
		internal virtual void OnEngineAwake() { }
	}

	public class Behaviour : Component {
		[SerializeField] private bool isEnabled = true;

		public bool enabled {
			get { return isEnabled; }
			set { isEnabled = value; }
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		internal override void OnEngineAwake() { EngineHost.CallLifecycle(this, 0); }

		public Coroutine StartCoroutine(IEnumerator routine) {
			return EngineHost.StartCoroutine(this, routine);
		}

		public void StopCoroutine(Coroutine routine) {
			EngineHost.StopCoroutine(routine);
		}

		public void StopAllCoroutines() {
			EngineHost.StopCoroutines(this);
		}
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		internal double resumeAt = -1;
		internal Coroutine waitFor;
		internal int lastStepFrame = -1;

		internal Coroutine() { }
	}

	public sealed class WaitForSeconds : YieldInstruction {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public sealed class HeaderAttribute : Attribute {
		public readonly string header;
		public HeaderAttribute(string header) { this.header = header; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class TooltipAttribute : Attribute {
		public readonly string tooltip;
		public TooltipAttribute(string tooltip) { this.tooltip = tooltip; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute {
		public readonly float min;
		public readonly float max;
		public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute {
		public readonly Type requiredType;
		public RequireComponent(Type requiredComponent) { requiredType = requiredComponent; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute {
		public readonly string menuName;
		public AddComponentMenu(string menuName) { this.menuName = menuName; }
	}

	// Instantiate: copies hierarchies and serialized fields the way the engine does.
	internal static class Cloner {
		private const int MaxDepth = 16;

		internal static Object Clone(Object original, bool placed, Vector3 position, Quaternion rotation) {
			GameObject sourceRoot = original as GameObject;
			Component sourceComponent = original as Component;
			if (sourceComponent != null) sourceRoot = sourceComponent.gameObject;
			if (sourceRoot == null) return CloneOther(original);

			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			GameObject root = CloneTree(sourceRoot, null, map, pairs);
			foreach (KeyValuePair<Component, Component> pair in pairs)
				CopySerialized(pair.Key, pair.Value, map, 0);

			root.name = sourceRoot.name + "(Clone)";
			Transform rt = root.transform;
			rt.SetLocalRaw(placed ? position : sourceRoot.transform.position,
				placed ? rotation : sourceRoot.transform.rotation, sourceRoot.transform.localScale);
			EngineHost.RefreshActivation(root);
			if (sourceComponent != null) return map[sourceComponent];
			return root;
		}

		private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map,
			List<KeyValuePair<Component, Component>> pairs) {
			GameObject go = new GameObject(source.name);
			go.tag = source.tag;
			go.activeSelfFlag = source.activeSelfFlag;
			map[source] = go;
			map[source.transform] = go.transform;
			Transform st = source.transform;
			go.transform.SetLocalRaw(st.localPosition, st.localRotation, st.localScale);
			if (parent != null) go.transform.AttachRaw(parent);
			foreach (Component c in source.components) {
				if (c is Transform || c.destroyed) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(copy);
				map[c] = copy;
				pairs.Add(new KeyValuePair<Component, Component>(c, copy));
			}
			foreach (Transform child in st.children)
				if (!child.gameObject.destroyed) CloneTree(child.gameObject, go.transform, map, pairs);
			return go;
		}

		private static Object CloneOther(Object original) {
			Object copy = (Object)CopyMemberwise(original);
			copy.destroyed = false;
			copy.name = original.name + "(Clone)";
			return copy;
		}

		private static readonly MethodInfo MemberwiseCloneMethod =
			typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		private static object CopyMemberwise(object o) { return MemberwiseCloneMethod.Invoke(o, null); }

		// Public instance fields and [SerializeField] ones, not [NonSerialized], not readonly.
		private static bool IsSerialized(FieldInfo f) {
			if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
			return f.IsPublic || f.IsDefined(typeof(SerializeField), false);
		}

		private static void CopySerialized(object source, object target, Dictionary<Object, Object> map, int depth) {
			for (Type t = source.GetType(); t != null && t != typeof(object); t = t.BaseType) {
				FieldInfo[] fields = t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
				foreach (FieldInfo f in fields) {
					if (!IsSerialized(f)) continue;
					f.SetValue(target, CopyValue(f.GetValue(source), map, depth));
				}
			}
		}

		private static object CopyValue(object value, Dictionary<Object, Object> map, int depth) {
			if (value == null) return null;
			Object uo = value as Object;
			if (!ReferenceEquals(uo, null)) {
				Object mapped;
				return map.TryGetValue(uo, out mapped) ? mapped : uo;
			}
			Type t = value.GetType();
			if (t.IsValueType || value is string) return value;
			if (depth >= MaxDepth) return value;
			if (t.IsArray && t.GetArrayRank() == 1) {
				Array source = (Array)value;
				Array copy = Array.CreateInstance(t.GetElementType(), source.Length);
				for (int i = 0; i < source.Length; i++) copy.SetValue(CopyValue(source.GetValue(i), map, depth + 1), i);
				return copy;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
				IList source = (IList)value;
				IList copy = (IList)Activator.CreateInstance(t);
				foreach (object item in source) copy.Add(CopyValue(item, map, depth + 1));
				return copy;
			}
			if (IsPlainSerializable(t)) {
				object copy = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
					? Activator.CreateInstance(t, true)
					: RuntimeHelpers.GetUninitializedObject(t);
				CopySerialized(value, copy, map, depth + 1);
				return copy;
			}
			return value;
		}

		// A class of the game's own marked [Serializable] (not a delegate, not a system class).
		private static bool IsPlainSerializable(Type t) {
			if (!t.IsClass || !t.IsDefined(typeof(SerializableAttribute), false)) return false;
			if (typeof(Delegate).IsAssignableFrom(t)) return false;
			string ns = t.Namespace ?? string.Empty;
			return !(ns == "System" || ns.StartsWith("System.", StringComparison.Ordinal) || ns.StartsWith("Microsoft", StringComparison.Ordinal));
		}
	}
}
