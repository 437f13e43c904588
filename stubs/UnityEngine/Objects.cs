// Stand-in for the Unity engine: Object, GameObject, Component, MonoBehaviour, coroutine types and Instantiate's cloning.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine {
	// A destroyed object equals null, as in the engine.
	public class Object {
		internal bool destroyed;

		public virtual string name { get; set; } = string.Empty;

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b) { return a ? ReferenceEquals(a, b) : !b; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && !this; }
		public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }

		public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original); }

		/// <summary>
		/// Destroy acts at once in this stub. The object reads as null straight away. A GameObject
		/// is cut from its parent and its components and children are marked destroyed, and a
		/// component leaves its object's list. Unity instead defers destruction to the end of the
		/// current frame.
		/// </summary>
		public static void Destroy(Object obj) {
			if (!obj) return;
			obj.destroyed = true;
			if (obj is GameObject go) {
				go.transform.Attach(null);
				go.Kill();
			}
			else if (obj is Component c) c.gameObject.components.Remove(c);
			EngineHost.StopInactive();
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			transform = new Transform();
			Attach(transform);
			EngineHost.objects.Add(this);
		}

		public Transform transform { get; }
		public bool activeSelf { get; internal set; } = true;

		public bool activeInHierarchy {
			get {
				for (Transform t = transform; t != null; t = t.parent) if (!t.gameObject.activeSelf) return false;
				return !destroyed;
			}
		}

		public void SetActive(bool value) {
			activeSelf = value;
			EngineHost.StopInactive();
		}

		public T AddComponent<T>() where T : Component { return (T)Attach((Component)Activator.CreateInstance(typeof(T), true)); }

		internal Component Attach(Component c) {
			c.gameObject = this;
			components.Add(c);
			EngineHost.components.Add(c);
			return c;
		}

		internal void Kill() {
			destroyed = true;
			foreach (Component c in components) c.destroyed = true;
			components.Clear();
			foreach (Transform child in transform.children) child.gameObject.Kill();
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) { return components.Find(c => type.IsInstanceOfType(c)); }
		public Component GetComponent(string type) { return components.Find(c => c.GetType().Name == type); }
		public Component[] GetComponents(Type type) { return components.FindAll(c => type.IsInstanceOfType(c)).ToArray(); }

		public static GameObject Find(string name) { return Array.Find(EngineHost.Objects, go => go.name == name && go.activeInHierarchy); }
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		public Component[] GetComponents(Type type) { return gameObject.GetComponents(type); }

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
			List<T> found = new List<T>();
			Collect(gameObject, includeInactive, found);
			return found.ToArray();
		}

		static void Collect<T>(GameObject go, bool includeInactive, List<T> found) {
			if (!includeInactive && !go.activeInHierarchy) return;
			foreach (Component c in go.components) if (c is T t) found.Add(t);
			foreach (Transform child in go.transform.children) Collect(child.gameObject, includeInactive, found);
		}
	}

	public class MonoBehaviour : Component {
		[NonSerialized] internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.StartCoroutine(this, routine); }
	}

	public sealed class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		internal int frame;
		internal double resumeAt;

		internal Coroutine() { }
	}

	public sealed class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// Instantiate: copies the hierarchy, then the fields the engine serializes (public ones of the game's
	// classes, all of the stand-in's components), remapping references to parts of the copy.
	static class Cloner {
		internal static Object Clone(Object original) {
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject root = Copy(source, null, map);
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map, 0);
			root.name = source.name + "(Clone)";
			root.transform.localPosition = source.transform.position;
			root.transform.localRotation = source.transform.rotation;
			return map[original];
		}

		static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map) {
			GameObject go = new GameObject(source.name);
			Transform from = source.transform, to = go.transform;
			go.activeSelf = source.activeSelf;
			map[source] = go;
			map[from] = to;
			to.localPosition = from.localPosition;
			to.localRotation = from.localRotation;
			to.localScale = from.localScale;
			to.Attach(parent);
			foreach (Component c in source.components)
				if (!(c is Transform)) map[c] = go.Attach((Component)Activator.CreateInstance(c.GetType(), true));
			foreach (Transform child in from.children) Copy(child.gameObject, to, map);
			return go;
		}

		static void CopyFields(object source, object target, Dictionary<Object, Object> map, int depth) {
			for (Type t = source.GetType(); t != typeof(Component) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || t.Assembly == typeof(Object).Assembly))
						f.SetValue(target, CopyValue(f.GetValue(source), map, depth));
		}

		// Arrays, lists and the game's [Serializable] classes are copied deep (16 levels at most).
		static object CopyValue(object value, Dictionary<Object, Object> map, int depth) {
			Object o = value as Object;
			if (!ReferenceEquals(o, null)) return map.TryGetValue(o, out Object mapped) ? mapped : o;
			if (value == null || value is string || value.GetType().IsValueType || depth >= 16) return value;
			Type t = value.GetType();
			if (value is Array array && t.GetArrayRank() == 1) {
				Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
				return copy;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
				IList copy = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)value) copy.Add(CopyValue(item, map, depth + 1));
				return copy;
			}
			if (!t.IsDefined(typeof(SerializableAttribute), false) || value is Delegate || (t.Namespace ?? "").StartsWith("System")) return value;
			object made = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
			CopyFields(value, made, map, depth + 1);
			return made;
		}
	}
}
