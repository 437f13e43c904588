// Stand-in for Google Play Games' social platform: local sign-in, achievements, scores and saved games kept on this machine.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames {
	public class PlayGamesPlatform : ISocialPlatform {
		public static bool TestSignInFails;

		public static bool DebugLogEnabled { get; set; }

		private static PlayGamesClientConfiguration configuration;
		private static PlayGamesPlatform instance;

		private readonly PlayGamesLocalUser user = new PlayGamesLocalUser();
		private readonly ISavedGameClient savedGameClient;

		private PlayGamesPlatform(PlayGamesClientConfiguration config) {
			if (config != null && config.SavedGamesEnabled) {
				savedGameClient = new LocalSavedGameClient(() => user.authenticated);
			}
		}

		public static void InitializeInstance(PlayGamesClientConfiguration config) {
			if (instance != null) {
				Debug.Log("[Play Games stand-in] InitializeInstance after the instance was made; configuration ignored");
				return;
			}
			configuration = config;
		}

		public static PlayGamesPlatform Instance {
			get {
				if (instance == null) {
					instance = new PlayGamesPlatform(configuration);
				}
				return instance;
			}
		}

		public static PlayGamesPlatform Activate() {
			PlayGamesPlatform platform = Instance;
			Social.Active = platform;
			Log("activated as Social.Active");
			return platform;
		}

		public ILocalUser localUser {
			get { return user; }
		}

		public ISavedGameClient SavedGame {
			get { return savedGameClient; }
		}

		public void SignOut() {
			user.SignOut();
			Log("signed out");
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback) {
			bool ok = user.authenticated && !string.IsNullOrEmpty(achievementID);
			if (ok) {
				AchievementRecord record = LocalPlayGamesStore.ReportProgress(achievementID, progress);
				Log("achievement '" + achievementID + "' at " + record.Percent + "%" + (record.Percent >= 100.0 ? " (completed)" : ""));
			}
			if (callback != null) {
				callback(ok);
			}
		}

		public void ReportScore(long score, string board, Action<bool> callback) {
			bool ok = user.authenticated && !string.IsNullOrEmpty(board);
			if (ok) {
				long best = LocalPlayGamesStore.ReportScore(board, score);
				Log("score " + score + " on '" + board + "' (best " + best + ")");
			}
			if (callback != null) {
				callback(ok);
			}
		}

		public void LoadAchievements(Action<IAchievement[]> callback) {
			List<IAchievement> list = new List<IAchievement>();
			if (user.authenticated) {
				foreach (AchievementRecord record in LocalPlayGamesStore.LoadAchievements()) {
					list.Add(new PlayGamesAchievement(record));
				}
			}
			if (callback != null) {
				callback(list.ToArray());
			}
		}

		public void ShowAchievementsUI() {
			if (!user.authenticated) {
				Debug.Log("[Play Games stand-in] achievements UI not shown: not signed in");
				return;
			}
			List<string> parts = new List<string>();
			foreach (AchievementRecord record in LocalPlayGamesStore.LoadAchievements()) {
				parts.Add(record.Hidden ? record.Id + " (hidden)" : record.Id + " " + record.Percent + "%");
			}
			Debug.Log("[Play Games stand-in] would show achievements: " + (parts.Count == 0 ? "none" : string.Join(", ", parts)));
		}

		public void ShowLeaderboardUI() {
			if (!user.authenticated) {
				Debug.Log("[Play Games stand-in] leaderboards UI not shown: not signed in");
				return;
			}
			List<string> parts = new List<string>();
			foreach (KeyValuePair<string, long> pair in LocalPlayGamesStore.LoadScores()) {
				parts.Add(pair.Key + " best " + pair.Value);
			}
			Debug.Log("[Play Games stand-in] would show all leaderboards: " + (parts.Count == 0 ? "none" : string.Join(", ", parts)));
		}

		public void ShowLeaderboardUI(string leaderboardId) {
			if (!user.authenticated) {
				Debug.Log("[Play Games stand-in] leaderboard '" + leaderboardId + "' not shown: not signed in");
				return;
			}
			long best = 0;
			bool has = leaderboardId != null && LocalPlayGamesStore.LoadScores().TryGetValue(leaderboardId, out best);
			Debug.Log("[Play Games stand-in] would show leaderboard '" + leaderboardId + "'"
				+ (has ? " (best " + best + ")" : " (no score yet)"));
		}

		internal static void ResetStandIn() {
			if (instance != null && ReferenceEquals(Social.Active, instance)) {
				Social.Active = null;
			}
			instance = null;
			configuration = null;
			DebugLogEnabled = false;
			TestSignInFails = false;
		}

		private static void Log(string message) {
			if (DebugLogEnabled) {
				Debug.Log("[Play Games stand-in] " + message);
			}
		}
	}
}
