// Stand-in for the Unity engine: Social and the social platform interfaces, with a local default platform.
using System;

namespace UnityEngine.SocialPlatforms {
	public interface ILocalUser {
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface IAchievement {
		string id { get; set; }
		double percentCompleted { get; set; }
		bool completed { get; }
		bool hidden { get; }
	}

	public interface ISocialPlatform {
		ILocalUser localUser { get; }
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void ReportScore(long score, string board, Action<bool> callback);
		void LoadAchievements(Action<IAchievement[]> callback);
		void ShowAchievementsUI();
	}

	// The default platform: nobody is ever signed in, so every request answers false.
	sealed class LocalPlatform : ISocialPlatform, ILocalUser {
		public ILocalUser localUser { get { return this; } }
		public bool authenticated { get { return false; } }
		/// <summary>
		/// Unity's built-in local platform signs the local user in and answers true. This one
		/// answers false, so authenticated stays false.
		/// </summary>
		public void Authenticate(Action<bool> callback) { callback?.Invoke(false); }
		public void ReportProgress(string achievementID, double progress, Action<bool> callback) { callback?.Invoke(false); }
		public void ReportScore(long score, string board, Action<bool> callback) { callback?.Invoke(false); }
		public void LoadAchievements(Action<IAchievement[]> callback) { callback?.Invoke(new IAchievement[0]); }
		public void ShowAchievementsUI() { Debug.Log("[Social stand-in] achievements UI (local platform, not signed in)"); }
	}
}

namespace UnityEngine {
	using UnityEngine.SocialPlatforms;

	public static class Social {
		static ISocialPlatform active = new LocalPlatform();

		public static ISocialPlatform Active {
			get { return active; }
			set { active = value ?? new LocalPlatform(); }
		}

		public static ILocalUser localUser { get { return active.localUser; } }
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { active.ReportProgress(achievementID, progress, callback); }
		public static void ReportScore(long score, string board, Action<bool> callback) { active.ReportScore(score, board, callback); }
		public static void LoadAchievements(Action<IAchievement[]> callback) { active.LoadAchievements(callback); }
		public static void ShowAchievementsUI() { active.ShowAchievementsUI(); }
	}
}
