// Stand-in for the Unity engine: Application, Screen, settings, Resources, Debug, PlayerPrefs and SceneManager.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine {
	public enum SystemLanguage { English, Portuguese, Spanish, French, German, Italian, Japanese, Chinese, Russian, Unknown }

	public enum RuntimePlatform { Android, IPhonePlayer, WindowsPlayer, OSXPlayer, LinuxPlayer, WindowsEditor, OSXEditor, LinuxEditor }

	public static class Application {
		private static string dataFolder = Path.Combine(Path.GetTempPath(), "unity-standin", "persistent");
		private static bool dataFolderMade;

		public static string persistentDataPath {
			get {
				if (!dataFolderMade) {
					Directory.CreateDirectory(dataFolder);
					dataFolderMade = true;
				}
				return dataFolder;
			}
			set {
				dataFolder = value;
				dataFolderMade = false;
			}
		}

		public static string dataPath { get { return Path.Combine(Path.GetTempPath(), "unity-standin", "data"); } }
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isEditor { get { return false; } }
		public static int targetFrameRate { get; set; } = -1;

		public static void Quit() { EngineHost.QuitCalled = true; }
	}

	public static class Screen {
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public enum AnisotropicFiltering { Disable, Enable, ForceEnable }

	public static class QualitySettings {
		private static int level;

		public static AnisotropicFiltering anisotropicFiltering { get; set; } = AnisotropicFiltering.Enable;

		public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) { level = index; }
		public static int GetQualityLevel() { return level; }

		internal static void ResetDefaults() {
			level = 0;
			anisotropicFiltering = AnisotropicFiltering.Enable;
		}
	}

	public class AsyncOperation : YieldInstruction {
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
		public bool allowSceneActivation { get; set; } = true;
	}

	public static class Resources {
		public static AsyncOperation UnloadUnusedAssets() {
			return new AsyncOperation { progress = 1f, isDone = true };
		}
	}

	public static class Debug {
		private static string Text(object message) { return message == null ? "Null" : message.ToString(); }

		public static void Log(object message) { Console.WriteLine(Text(message)); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + Text(message)); }
		public static void LogError(object message) { Console.WriteLine("Error: " + Text(message)); }
	}

	public static class PlayerPrefs {
		private const string FileName = "PlayerPrefs.txt";
		private static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		private static string loadedFrom;

		private static string FilePath { get { return Path.Combine(Application.persistentDataPath, FileName); } }

		// Reads the file again (EngineHost.Reset); also done on first use and when the folder changes.
		internal static void Reload() {
			values.Clear();
			string path = FilePath;
			loadedFrom = Application.persistentDataPath;
			if (!File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path, Encoding.UTF8)) {
				string[] parts = line.Split('\t');
				if (parts.Length != 3) continue;
				string key = Unescape(parts[1]);
				string raw = Unescape(parts[2]);
				switch (parts[0]) {
					case "i":
						int i;
						if (int.TryParse(raw, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) values[key] = i;
						break;
					case "f":
						float f;
						if (float.TryParse(raw, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) values[key] = f;
						break;
					case "s":
						values[key] = raw;
						break;
				}
			}
		}

		private static void EnsureLoaded() {
			if (loadedFrom != Application.persistentDataPath) Reload();
		}

		private static void Write() {
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> pair in values) {
				string kind, raw;
				if (pair.Value is int) { kind = "i"; raw = ((int)pair.Value).ToString(CultureInfo.InvariantCulture); }
				else if (pair.Value is float) { kind = "f"; raw = ((float)pair.Value).ToString("R", CultureInfo.InvariantCulture); }
				else { kind = "s"; raw = (string)pair.Value; }
				sb.Append(kind).Append('\t').Append(Escape(pair.Key)).Append('\t').Append(Escape(raw)).Append('\n');
			}
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, sb.ToString(), Encoding.UTF8);
		}

		private static string Escape(string s) {
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		private static string Unescape(string s) {
			StringBuilder sb = new StringBuilder(s.Length);
			for (int i = 0; i < s.Length; i++) {
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length) {
					char n = s[++i];
					sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
				}
				else sb.Append(c);
			}
			return sb.ToString();
		}

		private static void Set(string key, object value) {
			EnsureLoaded();
			values[key] = value;
			Write();
		}

		private static T Get<T>(string key, T defaultValue) {
			EnsureLoaded();
			object v;
			return values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
		}

		public static bool HasKey(string key) { EnsureLoaded(); return values.ContainsKey(key); }

		public static void SetInt(string key, int value) { Set(key, value); }
		public static int GetInt(string key) { return Get(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }

		public static void SetFloat(string key, float value) { Set(key, value); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }

		public static void SetString(string key, string value) { Set(key, value ?? string.Empty); }
		public static string GetString(string key) { return Get(key, string.Empty); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }

		public static void DeleteKey(string key) {
			EnsureLoaded();
			if (values.Remove(key)) Write();
		}

		public static void DeleteAll() {
			EnsureLoaded();
			values.Clear();
			Write();
		}

		public static void Save() { EnsureLoaded(); Write(); }
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		public static void LoadScene(string sceneName) { EngineHost.LoadedScene = sceneName; }

		public static AsyncOperation LoadSceneAsync(string sceneName) {
			EngineHost.LoadedScene = sceneName;
			return new AsyncOperation { progress = 0.9f, isDone = true };
		}
	}
}
