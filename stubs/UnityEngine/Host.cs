// Stand-in for the Unity engine: the host that plays the engine's part (frame loop, input, reset), Time and Input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine {
	public static class EngineHost {
		private static readonly List<GameObject> objects = new List<GameObject>();
		private static readonly List<Component> components = new List<Component>();
		private static readonly List<Coroutine> coroutines = new List<Coroutine>();
		private static readonly List<KeyValuePair<Object, double>> timedDestroys = new List<KeyValuePair<Object, double>>();
		private static readonly Dictionary<Type, MethodInfo[]> lifecycleCache = new Dictionary<Type, MethodInfo[]>();
		private static readonly string[] lifecycleNames = { "Awake", "Start", "Update", "LateUpdate" };

		// Time kept in double so that long runs do not drift; Time exposes floats.
		internal static double gameTime;
		internal static double realTime;
		internal static double levelTime;

		public static string LoadedScene { get; internal set; }

		public static bool QuitCalled { get; internal set; }

		public static readonly List<Exception> Errors = new List<Exception>();

		// service stand-ins reset here
		public static Action ServiceReset;

		public static GameObject[] Objects {
			get {
				List<GameObject> live = new List<GameObject>();
				foreach (GameObject go in objects) if (!go.destroyed) live.Add(go);
				return live.ToArray();
			}
		}

		public static void Reset(string dataPath) {
			foreach (GameObject go in objects) MarkDestroyed(go);
			foreach (Component c in components) c.destroyed = true;
			objects.Clear();
			components.Clear();
			foreach (Coroutine c in coroutines) c.done = true;
			coroutines.Clear();
			timedDestroys.Clear();
			Errors.Clear();
			Input.Clear();
			Random.queued.Clear();
			LoadedScene = null;
			QuitCalled = false;

			Time.timeScale = 1f;
			Time.deltaTime = 0f;
			Time.unscaledDeltaTime = 0f;
			Time.frameCount = 0;
			Time.fixedDeltaTime = 0.02f;
			gameTime = 0;
			realTime = 0;
			levelTime = 0;

			if (!string.IsNullOrEmpty(dataPath)) Application.persistentDataPath = dataPath;
			Directory.CreateDirectory(Application.persistentDataPath);
			PlayerPrefs.Reload();

			Application.systemLanguage = SystemLanguage.English;
			Application.targetFrameRate = -1;
			Screen.sleepTimeout = SleepTimeout.SystemSetting;
			QualitySettings.ResetDefaults();
			AudioListener.volume = 1f;
			AudioListener.pause = false;
			RenderSettings.ResetDefaults();
			Gizmos.color = Color.white;
			Gizmos.drawn.Clear();
			Social.Active = null;
			Random.InitState(1);

			// service stand-ins reset here
			Soomla.Store.SoomlaStore.ResetStandIn(); GooglePlayGames.PlayGamesPlatform.ResetStandIn(); Facebook.Unity.FB.ResetStandIn();
			if (ServiceReset != null) ServiceReset();
		}

		public static void Frame(float seconds) {
			Purge();
			Time.frameCount++;
			Time.unscaledDeltaTime = seconds;
			Time.deltaTime = seconds * Time.timeScale;
			gameTime += Time.deltaTime;
			levelTime += Time.deltaTime;
			realTime += seconds;

			RunTimedDestroys();

			List<Component> snapshot = new List<Component>(components);
			foreach (Component c in snapshot) {
				if (c.destroyed || !c.gameObject.activeInHierarchy) continue;
				if (!c.awoken) Awaken(c);
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.started && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) {
					mb.started = true;
					CallLifecycle(mb, 1);
				}
			}

			foreach (Component c in snapshot) {
				MonoBehaviour mb = c as MonoBehaviour;
				if (Runnable(mb)) CallLifecycle(mb, 2);
			}

			RunCoroutines();

			foreach (Component c in snapshot) {
				MonoBehaviour mb = c as MonoBehaviour;
				if (Runnable(mb)) CallLifecycle(mb, 3);
			}

			foreach (Component c in snapshot) {
				AudioSource source = c as AudioSource;
				if (source != null && !source.destroyed) source.Advance(Time.deltaTime);
			}

			Input.EndFrame();
		}

		public static void Run(float seconds, float step = 0.02f) {
			if (step <= 0f) throw new ArgumentException("step must be positive");
			double elapsed = 0;
			while (elapsed + 1e-6 < seconds) {
				float s = (float)Math.Min(step, seconds - elapsed);
				Frame(s);
				elapsed += s;
			}
		}

		public static void QueueRandom(float value) { Random.queued.Enqueue(value); }

		public static void Press(float x, float y) { Input.SetMouse(x, y, true, false, true); }

		public static void Release(float x, float y) { Input.SetMouse(x, y, false, true, false); }

		public static void Move(float x, float y) { Input.SetMouse(x, y, false, false, Input.GetMouseButton(0)); }

		public static void Tap(float x, float y, float frameSeconds = 0.02f) {
			Press(x, y);
			Frame(frameSeconds);
			Release(x, y);
			Frame(frameSeconds);
		}

		public static void SetTouch(float x, float y, TouchPhase phase, int fingerId = 0) {
			Input.SetTouch(new Touch { position = new Vector2(x, y), phase = phase, fingerId = fingerId });
		}

		// ---- registries and lifecycle, used by the other stand-in classes ----

		internal static void RegisterObject(GameObject go) { objects.Add(go); }
		internal static void RegisterComponent(Component c) { components.Add(c); }

		internal static IEnumerable<T> Live<T>() where T : Component {
			foreach (Component c in components) {
				T t = c as T;
				if (t != null && !t.destroyed) yield return t;
			}
		}

		private static void Purge() {
			objects.RemoveAll(o => o.destroyed);
			components.RemoveAll(c => c.destroyed);
			coroutines.RemoveAll(c => c.done);
		}

		private static bool Runnable(MonoBehaviour mb) {
			return mb != null && !mb.destroyed && mb.started && mb.enabled && mb.gameObject.activeInHierarchy;
		}

		internal static void Awaken(Component c) {
			if (c.awoken || c.destroyed) return;
			c.awoken = true;
			c.OnEngineAwake();
		}

		// After a change of active state or parent: wakes what became active, stops coroutines of what did not stay active.
		internal static void RefreshActivation(GameObject root) {
			if (root.activeInHierarchy) AwakenTree(root);
			StopInactiveCoroutines();
		}

		private static void AwakenTree(GameObject go) {
			if (go.destroyed || !go.activeSelf) return;
			foreach (Component c in new List<Component>(go.components)) {
				if (go.destroyed || !go.activeInHierarchy) return;
				Awaken(c);
			}
			foreach (Transform child in new List<Transform>(go.transform.children))
				AwakenTree(child.gameObject);
		}

		internal static void CallLifecycle(MonoBehaviour mb, int which) {
			MethodInfo m = FindLifecycle(mb.GetType())[which];
			if (m == null) return;
			try {
				object result = m.Invoke(mb, null);
				IEnumerator routine = result as IEnumerator;
				if (routine != null && which == 1) StartCoroutine(mb, routine);
			}
			catch (TargetInvocationException e) {
				Report(e.InnerException ?? e, mb.GetType().Name + "." + lifecycleNames[which]);
			}
		}

		private static MethodInfo[] FindLifecycle(Type type) {
			MethodInfo[] found;
			if (lifecycleCache.TryGetValue(type, out found)) return found;
			found = new MethodInfo[lifecycleNames.Length];
			for (int i = 0; i < lifecycleNames.Length; i++) {
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
					MethodInfo m = t.GetMethod(lifecycleNames[i],
						BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
						null, Type.EmptyTypes, null);
					if (m != null && !m.IsGenericMethodDefinition) { found[i] = m; break; }
				}
			}
			lifecycleCache[type] = found;
			return found;
		}

		private static void Report(Exception e, string where) {
			Errors.Add(e);
			Debug.LogError("Exception in " + where + ": " + e);
		}

		// ---- destruction ----

		internal static void DestroyNow(Object obj) {
			if (Object.IsDead(obj)) return;
			GameObject go = obj as GameObject;
			Component c = obj as Component;
			if (go != null) {
				go.transform.AttachRaw(null);
				MarkDestroyed(go);
			}
			else if (c is Transform) {
				Debug.LogError("Destroying the Transform component is not allowed; destroy its GameObject instead.");
				return;
			}
			else if (c != null) {
				c.destroyed = true;
				if (c.gameObject != null) c.gameObject.components.Remove(c);
			}
			else {
				obj.destroyed = true;
			}
			StopInactiveCoroutines();
		}

		private static void MarkDestroyed(GameObject go) {
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
		}

		internal static void DestroyLater(Object obj, float seconds) {
			timedDestroys.Add(new KeyValuePair<Object, double>(obj, gameTime + seconds));
		}

		private static void RunTimedDestroys() {
			if (timedDestroys.Count == 0) return;
			List<KeyValuePair<Object, double>> due = timedDestroys.FindAll(p => p.Value <= gameTime + 1e-6);
			timedDestroys.RemoveAll(p => p.Value <= gameTime + 1e-6);
			foreach (KeyValuePair<Object, double> p in due) DestroyNow(p.Key);
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
			if (routine == null) throw new ArgumentNullException("routine");
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			if (owner.destroyed || owner.gameObject == null || !owner.gameObject.activeInHierarchy) {
				Debug.LogWarning("Coroutine couldn't be started because " + owner.name + " is inactive or destroyed.");
				c.done = true;
				return c;
			}
			coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopCoroutine(Coroutine c) {
			if (c != null) c.done = true;
		}

		internal static void StopCoroutines(MonoBehaviour owner) {
			foreach (Coroutine c in coroutines)
				if (ReferenceEquals(c.owner, owner)) c.done = true;
		}

		private static void StopInactiveCoroutines() {
			foreach (Coroutine c in coroutines)
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) c.done = true;
		}

		private static void Step(Coroutine c) {
			c.lastStepFrame = Time.frameCount;
			c.resumeAt = -1;
			c.waitFor = null;
			bool more;
			try {
				more = c.routine.MoveNext();
			}
			catch (Exception e) {
				c.done = true;
				Report(e, c.owner.GetType().Name + " coroutine");
				return;
			}
			if (!more || c.done) { c.done = true; return; }
			object yielded = c.routine.Current;
			WaitForSeconds wait = yielded as WaitForSeconds;
			if (wait != null) c.resumeAt = gameTime + wait.seconds;
			else if (yielded is Coroutine) c.waitFor = (Coroutine)yielded;
			else if (yielded is IEnumerator) c.waitFor = StartCoroutine(c.owner, (IEnumerator)yielded);
			// Anything else (null, AsyncOperation, ...) waits for the next frame.
		}

		private static void RunCoroutines() {
			StopInactiveCoroutines();
			foreach (Coroutine c in new List<Coroutine>(coroutines)) {
				if (c.done) continue;
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
				if (c.lastStepFrame == Time.frameCount) continue;
				if (c.waitFor != null && !c.waitFor.done) continue;
				if (c.resumeAt >= 0 && gameTime + 1e-6 < c.resumeAt) continue;
				Step(c);
				if (c.done) ResumeWaiters(c);
			}
		}

		// A coroutine waiting for one that just ended goes on in the same frame.
		private static void ResumeWaiters(Coroutine finished) {
			foreach (Coroutine w in new List<Coroutine>(coroutines)) {
				if (w.done || !ReferenceEquals(w.waitFor, finished) || w.lastStepFrame == Time.frameCount) continue;
				if (w.owner.destroyed || !w.owner.gameObject.activeInHierarchy) { w.done = true; continue; }
				Step(w);
				if (w.done) ResumeWaiters(w);
			}
		}
	}

	public static class Time {
		private static float scale = 1f;

		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float time { get { return (float)EngineHost.gameTime; } }
		public static float unscaledTime { get { return (float)EngineHost.realTime; } }
		public static float timeSinceLevelLoad { get { return (float)EngineHost.levelTime; } }
		public static int frameCount { get; internal set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;

		public static float timeScale {
			get { return scale; }
			set { scale = value < 0f ? 0f : value; }
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input {
		private static Vector3 mouse;
		private static bool held, down, up;
		private static readonly List<Touch> touchList = new List<Touch>();

		public static Vector3 mousePosition { get { return mouse; } }

		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static bool GetMouseButton(int button) { return button == 0 && held; }

		public static int touchCount { get { return touchList.Count; } }
		public static Touch GetTouch(int index) { return touchList[index]; }
		public static Touch[] touches { get { return touchList.ToArray(); } }

		internal static void SetMouse(float x, float y, bool pressed, bool released, bool holding) {
			mouse = new Vector3(x, y, 0f);
			if (pressed) down = true;
			if (released) up = true;
			held = holding;
		}

		internal static void SetTouch(Touch t) {
			touchList.Clear();
			touchList.Add(t);
		}

		// One-frame flags and touches end with the frame; position and held button stay.
		internal static void EndFrame() {
			down = false;
			up = false;
			touchList.Clear();
		}

		internal static void Clear() {
			EndFrame();
			held = false;
			mouse = Vector3.zero;
		}
	}
}
