// Stand-in for the Unity engine: Application, Screen, settings, Resources, Debug, PlayerPrefs and SceneManager.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine {
	/// <summary>
	/// Imitates the engine's settings and services without a device. The screen is fixed at 1280 by
	/// 720, quality levels are ignored, and scene loads only record the name. PlayerPrefs writes
	/// its file on every set, not only on save. SystemLanguage has just four values, far fewer than
	/// Unity's.
	/// </summary>
	public enum SystemLanguage { English, Portuguese, Spanish, French }

	public static class Application {
		static string dataFolder = Path.Combine(Path.GetTempPath(), "unity-standin", "persistent");

		// Set by EngineHost.Reset.
		public static string persistentDataPath {
			get { Directory.CreateDirectory(dataFolder); return dataFolder; }
			internal set { dataFolder = value; }
		}

		public static SystemLanguage systemLanguage { get; set; }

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
		public static AnisotropicFiltering anisotropicFiltering { get; set; } = AnisotropicFiltering.Enable;

		public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) { }
	}

	public class AsyncOperation {
		public float progress { get; internal set; }
	}

	public static class Resources {
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { progress = 1f }; }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message ?? "Null"); }
	}

	// Kept in PlayerPrefs.json under persistentDataPath, each value with its kind in front: i, f or s.
	public static class PlayerPrefs {
		static Dictionary<string, string> values;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static PlayerPrefs() { Reload(); }

		internal static void Reload() {
			values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
				: new Dictionary<string, string>();
		}

		static void Set(string key, string value) {
			values[key] = value;
			File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
		}

		static string Get(string key, char kind) {
			string value;
			return values.TryGetValue(key, out value) && value[0] == kind ? value.Substring(1) : null;
		}

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void SetInt(string key, int value) { Set(key, "i" + value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, "f" + value.ToString("R", CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, "s" + value); }

		public static int GetInt(string key) {
			string value = Get(key, 'i');
			return value == null ? 0 : int.Parse(value, CultureInfo.InvariantCulture);
		}

		public static float GetFloat(string key) {
			string value = Get(key, 'f');
			return value == null ? 0f : float.Parse(value, CultureInfo.InvariantCulture);
		}

		public static string GetString(string key) { return Get(key, 's') ?? string.Empty; }
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		public static void LoadScene(string sceneName) { EngineHost.LoadedScene = sceneName; }

		public static AsyncOperation LoadSceneAsync(string sceneName) {
			LoadScene(sceneName);
			return new AsyncOperation { progress = 0.9f };
		}
	}
}
