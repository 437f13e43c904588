// Stand-in for the Unity engine: the host that plays the engine's part (frame loop, input, reset), Time and Input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class EngineHost {
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<Type, MethodInfo[]> lifecycle = new Dictionary<Type, MethodInfo[]>();
		static readonly string[] lifecycleNames = { "Start", "Update", "LateUpdate" };
		internal static double gameTime;
		static int frame;

		public static string LoadedScene { get; internal set; }
		public static bool QuitCalled { get; internal set; }
		public static readonly List<Exception> Errors = new List<Exception>();
		public static GameObject[] Objects { get { return objects.FindAll(o => !o.destroyed).ToArray(); } }

		public static void Reset(string dataPath) {
			foreach (GameObject go in objects) go.destroyed = true;
			foreach (Component c in components) c.destroyed = true;
			objects.Clear();
			components.Clear();
			coroutines.Clear();
			Errors.Clear();
			Input.EndFrame();
			Input.mousePosition = Vector3.zero;
			Random.queued.Clear();
			Random.InitState(1);
			LoadedScene = null;
			QuitCalled = false;
			Time.timeScale = 1f;
			Time.deltaTime = Time.unscaledDeltaTime = 0f;
			gameTime = 0;
			frame = 0;
			if (!string.IsNullOrEmpty(dataPath)) Application.persistentDataPath = dataPath;
			PlayerPrefs.Reload();
			Application.systemLanguage = SystemLanguage.English;
			Screen.sleepTimeout = SleepTimeout.SystemSetting;
			QualitySettings.anisotropicFiltering = AnisotropicFiltering.Enable;
			AudioListener.volume = 1f;
			AudioListener.pause = false;
			Gizmos.color = Color.white;
			Gizmos.drawn.Clear();
			Social.Active = null;
			Soomla.Store.SoomlaStore.ResetStandIn();
			GooglePlayGames.PlayGamesPlatform.ResetStandIn();
			Facebook.Unity.FB.ResetStandIn();
		}

		// Start of behaviours not started yet, Update, coroutines, LateUpdate, then audio.
		public static void Frame(float seconds) {
			objects.RemoveAll(o => o.destroyed);
			components.RemoveAll(c => c.destroyed);
			frame++;
			Time.unscaledDeltaTime = seconds;
			Time.deltaTime = seconds * Time.timeScale;
			gameTime += Time.deltaTime;
			List<Component> all = new List<Component>(components);
			foreach (Component c in all) {
				if (c is MonoBehaviour mb && !mb.started && Live(mb)) {
					mb.started = true;
					Call(mb, 0);
				}
			}
			foreach (Component c in all) if (c is MonoBehaviour mb && mb.started && Live(mb)) Call(mb, 1);
			StopInactive();
			foreach (Coroutine c in coroutines.ToArray()) if (!c.done && c.frame != frame && gameTime + 1e-6 >= c.resumeAt) Step(c);
			coroutines.RemoveAll(c => c.done);
			foreach (Component c in all) if (c is MonoBehaviour mb && mb.started && Live(mb)) Call(mb, 2);
			foreach (Component c in all) if (c is AudioSource a && !a.destroyed) a.Advance(Time.deltaTime);
			Input.EndFrame();
		}

		public static void Run(float seconds, float step = 0.02f) {
			for (double t = 0; t + 1e-6 < seconds; t += step) Frame((float)Math.Min(step, seconds - t));
		}

		public static void QueueRandom(float value) { Random.queued.Enqueue(value); }

		public static void Press(float x, float y) {
			Move(x, y);
			Input.down = true;
		}

		public static void Release(float x, float y) {
			Move(x, y);
			Input.up = true;
		}

		public static void Move(float x, float y) { Input.mousePosition = new Vector3(x, y, 0f); }

		public static void Tap(float x, float y, float frameSeconds = 0.02f) {
			Press(x, y);
			Frame(frameSeconds);
			Release(x, y);
			Frame(frameSeconds);
		}

		static bool Live(Component c) { return !c.destroyed && c.gameObject.activeInHierarchy; }

		// Lifecycle methods are found by name, whatever their visibility.
		static void Call(MonoBehaviour mb, int which) {
			Type type = mb.GetType();
			MethodInfo[] found;
			if (!lifecycle.TryGetValue(type, out found)) lifecycle[type] = found = Array.ConvertAll(lifecycleNames, name => Find(type, name));
			if (found[which] == null) return;
			try {
				found[which].Invoke(mb, null);
			}
			catch (TargetInvocationException e) {
				Report(e.InnerException, type.Name + "." + lifecycleNames[which]);
			}
		}

		static MethodInfo Find(Type type, string name) {
			for (Type t = type; t != typeof(MonoBehaviour); t = t.BaseType) {
				MethodInfo m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
					null, Type.EmptyTypes, null);
				if (m != null) return m;
			}
			return null;
		}

		static void Report(Exception e, string where) {
			Errors.Add(e);
			Debug.Log("Error: Exception in " + where + ": " + e);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
			Coroutine c = new Coroutine { owner = owner, routine = routine, done = !Live(owner) };
			if (c.done) return c;
			coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopInactive() {
			foreach (Coroutine c in coroutines) if (!Live(c.owner)) c.done = true;
		}

		// Runs a coroutine to its next yield; WaitForSeconds waits in scaled time, anything else one frame.
		static void Step(Coroutine c) {
			c.frame = frame;
			try {
				c.done |= !c.routine.MoveNext();
			}
			catch (Exception e) {
				c.done = true;
				Report(e, c.owner.GetType().Name + " coroutine");
			}
			WaitForSeconds wait = c.done ? null : c.routine.Current as WaitForSeconds;
			c.resumeAt = wait == null ? 0 : gameTime + wait.seconds;
		}
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1f;
		/// <summary>
		/// Counts from the last Reset only: loading a scene here does not restart it, unlike Unity.
		/// </summary>
		public static float timeSinceLevelLoad { get { return (float)EngineHost.gameTime; } }
	}

	public enum TouchPhase { Began, Ended, Canceled }

	public struct Touch {
		public Vector2 position { get; }
		public TouchPhase phase { get; }
	}

	// The host injects mouse presses only: there are never touches.
	public static class Input {
		internal static bool down, up;

		public static Vector3 mousePosition { get; internal set; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static int touchCount { get { return 0; } }
		public static Touch GetTouch(int index) { throw new ArgumentOutOfRangeException("index"); }

		internal static void EndFrame() { down = up = false; }
	}
}
