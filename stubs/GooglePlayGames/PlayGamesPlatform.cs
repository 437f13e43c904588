// Stand-in for Google Play Games: a local player; achievements, best scores and saved games kept in files.
using System;
using System.Collections.Generic;
using System.IO;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames {
	public class PlayGamesPlatform : ISocialPlatform {
		const string Achievements = "playgames_achievements.txt", Scores = "playgames_scores.txt";
		// set by a test only: sign-in then fails
		public static bool TestSignInFails;
		public static bool DebugLogEnabled { get; set; }
		static PlayGamesClientConfiguration configuration;
		// the achievements set up on the service for the game, as its console lists them
		static string[] catalogue = new string[0];
		static PlayGamesPlatform instance;
		readonly PlayGamesLocalUser user = new PlayGamesLocalUser();
		readonly ISavedGameClient savedGame;

		PlayGamesPlatform() {
			if (configuration != null && configuration.SavedGamesEnabled) savedGame = new LocalSavedGameClient(() => user.authenticated);
		}

		public static void SetUpAchievements(params string[] ids) { catalogue = ids; }
		public static void InitializeInstance(PlayGamesClientConfiguration config) { if (instance == null) configuration = config; }
		public static PlayGamesPlatform Instance { get { return instance ?? (instance = new PlayGamesPlatform()); } }
		public static PlayGamesPlatform Activate() { Social.Active = Instance; return instance; }
		public ILocalUser localUser { get { return user; } }
		public ISavedGameClient SavedGame { get { return savedGame; } }
		public void SignOut() { user.authenticated = false; }

		public void ReportProgress(string achievementID, double progress, Action<bool> callback) {
			Report(Achievements, achievementID, Math.Max(0, Math.Min(100, progress)), callback);
		}

		public void ReportScore(long score, string board, Action<bool> callback) { Report(Scores, board, score, callback); }

		// keeps the higher value
		void Report(string file, string key, double value, Action<bool> callback) {
			// Scores and achievement progress are kept in local files and only ever raised; the
			// real platform sends them to Google's servers.
			if (user.authenticated && (value > RecordsFile.Get(file, key) || !RecordsFile.Read(file).ContainsKey(key))) RecordsFile.Set(file, key, value);
			if (callback != null) callback(user.authenticated);
		}

		// the stored ones, and each of the catalogue not reported yet at 0
		public void LoadAchievements(Action<IAchievement[]> callback) {
			List<IAchievement> list = new List<IAchievement>();
			Dictionary<string, double> stored = RecordsFile.Read(Achievements);
			foreach (string id in catalogue) if (!stored.ContainsKey(id)) stored.Add(id, 0);
			if (user.authenticated) foreach (KeyValuePair<string, double> a in stored) list.Add(new PlayGamesAchievement { id = a.Key, percentCompleted = a.Value });
			if (callback != null) callback(list.ToArray());
		}

		public void ShowAchievementsUI() {
			List<string> list = new List<string>();
			foreach (KeyValuePair<string, double> a in RecordsFile.Read(Achievements)) list.Add(a.Key + " " + a.Value + "%");
			Show("achievements: " + string.Join(", ", list));
		}

		public void ShowLeaderboardUI(string leaderboardId) {
			Show("leaderboard '" + leaderboardId + "' (best " + RecordsFile.Get(Scores, leaderboardId) + ")");
		}

		/// <summary>
		/// Only writes a log line, where the real methods open the Play Games screens.
		/// </summary>
		void Show(string what) { Debug.Log("[Play Games stand-in] " + (user.authenticated ? "would show " + what : "not signed in: nothing shown")); }

		internal static void ResetAchievements() {
			Dictionary<string, double> records = RecordsFile.Read(Achievements);
			foreach (string id in new List<string>(records.Keys)) records[id] = 0;
			RecordsFile.Write(Achievements, records);
		}

		internal static void ResetStandIn() {
			instance = null;
			configuration = null;
			catalogue = new string[0];
			DebugLogEnabled = TestSignInFails = false;
		}
	}

	internal class PlayGamesLocalUser : ILocalUser {
		public bool authenticated { get; set; }
		public void Authenticate(Action<bool> callback) {
			// Sign-in succeeds at once unless TestSignInFails is set, where the real platform runs
			// Google's sign-in flow.
			authenticated = !PlayGamesPlatform.TestSignInFails;
			if (callback != null) callback(authenticated);
		}
	}

	internal class PlayGamesAchievement : IAchievement {
		public string id { get; set; }
		public double percentCompleted { get; set; }
		public bool completed { get { return percentCompleted >= 100; } }
		public bool hidden { get { return false; } }
	}
}

namespace GooglePlayGames.BasicApi {
	public class PlayGamesClientConfiguration {
		public bool SavedGamesEnabled { get; private set; }
		PlayGamesClientConfiguration() { }

		public class Builder {
			bool savedGames;
			public Builder EnableSavedGames() { savedGames = true; return this; }
			public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration { SavedGamesEnabled = savedGames }; }
		}
	}
}

namespace GooglePlayGames.BasicApi.SavedGame {
	public enum SavedGameRequestStatus { Success, AuthenticationError }
	public enum DataSource { ReadCacheOrNetwork, ReadNetworkOnly }
	public enum ConflictResolutionStrategy { UseUnmerged }

	public interface ISavedGameMetadata {
		string Filename { get; }
		string Description { get; }
		TimeSpan TotalTimePlayed { get; }
	}

	public interface ISavedGameClient {
		void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy,
			Action<SavedGameRequestStatus, ISavedGameMetadata> completedCallback);
		void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData,
			Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
		void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);
	}

	public class SavedGameMetadataUpdate {
		public string UpdatedDescription { get; private set; }
		public TimeSpan? UpdatedPlayedTime { get; private set; }
		SavedGameMetadataUpdate() { }

		public class Builder {
			string description;
			TimeSpan? playedTime;
			public Builder WithUpdatedDescription(string newDescription) { description = newDescription; return this; }
			public Builder WithUpdatedPlayedTime(TimeSpan newPlayedTime) { playedTime = newPlayedTime; return this; }
			public SavedGameMetadataUpdate Build() { return new SavedGameMetadataUpdate { UpdatedDescription = description, UpdatedPlayedTime = playedTime }; }
		}
	}

	internal class LocalSavedGame : ISavedGameMetadata {
		public string Filename { get; set; }
		public string Description { get; set; }
		public TimeSpan TotalTimePlayed { get; set; }
	}

	// Answers at once; AuthenticationError when not signed in.
	internal class LocalSavedGameClient : ISavedGameClient {
		readonly Func<bool> signedIn;
		internal LocalSavedGameClient(Func<bool> signedIn) { this.signedIn = signedIn; }

		bool Refused<T>(Action<SavedGameRequestStatus, T> done) {
			if (!signedIn()) done(SavedGameRequestStatus.AuthenticationError, default(T));
			return !signedIn();
		}

		static string PathOf(string name, string extension) {
			string folder = RecordsFile.PathOf("playgames_saves");
			Directory.CreateDirectory(folder);
			return Path.Combine(folder, name + extension);
		}

		public void OpenWithAutomaticConflictResolution(string name, DataSource s, ConflictResolutionStrategy r, Action<SavedGameRequestStatus, ISavedGameMetadata> done) {
			if (Refused(done)) return;
			// a saved game not made yet has an empty description
			LocalSavedGame game = new LocalSavedGame { Filename = name, Description = "" };
			if (File.Exists(PathOf(name, ".info"))) {
				string[] info = File.ReadAllText(PathOf(name, ".info")).Split('\n', 2);
				game.TotalTimePlayed = TimeSpan.FromTicks(long.Parse(info[0]));
				game.Description = info[1];
			}
			done(SavedGameRequestStatus.Success, game);
		}

		public void CommitUpdate(ISavedGameMetadata old, SavedGameMetadataUpdate update, byte[] data, Action<SavedGameRequestStatus, ISavedGameMetadata> done) {
			if (Refused(done)) return;
			LocalSavedGame game = new LocalSavedGame { Filename = old.Filename, Description = update.UpdatedDescription ?? old.Description,
				TotalTimePlayed = update.UpdatedPlayedTime ?? old.TotalTimePlayed };
			// Saves are written to local files under playgames_saves, where the real client stores
			// them in the player's cloud storage.
			File.WriteAllBytes(PathOf(game.Filename, ".data"), data);
			File.WriteAllText(PathOf(game.Filename, ".info"), game.TotalTimePlayed.Ticks + "\n" + game.Description);
			done(SavedGameRequestStatus.Success, game);
		}

		public void ReadBinaryData(ISavedGameMetadata game, Action<SavedGameRequestStatus, byte[]> done) {
			if (Refused(done)) return;
			string path = PathOf(game.Filename, ".data");
			done(SavedGameRequestStatus.Success, File.Exists(path) ? File.ReadAllBytes(path) : new byte[0]);
		}
	}
}
