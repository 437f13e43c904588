// Stand-in for Play Games' cloud saved games: each saved game is a data file and an info file under Application.persistentDataPath.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace GooglePlayGames.BasicApi.SavedGame {
	internal class LocalSavedGameMetadata : ISavedGameMetadata {
		internal LocalSavedGameMetadata(string filename, string description, TimeSpan played, bool open) {
			Filename = filename;
			Description = description;
			TotalTimePlayed = played;
			IsOpen = open;
		}

		public bool IsOpen { get; internal set; }
		public string Filename { get; private set; }
		public string Description { get; private set; }
		public TimeSpan TotalTimePlayed { get; private set; }
	}

	internal class LocalSavedGameClient : ISavedGameClient {
		private readonly Func<bool> signedIn;

		internal LocalSavedGameClient(Func<bool> signedIn) {
			this.signedIn = signedIn;
		}

		public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy,
			Action<SavedGameRequestStatus, ISavedGameMetadata> completedCallback) {
			if (completedCallback == null) {
				throw new ArgumentNullException("completedCallback");
			}
			if (!signedIn()) {
				completedCallback(SavedGameRequestStatus.AuthenticationError, null);
				return;
			}
			if (!IsValidName(filename)) {
				completedCallback(SavedGameRequestStatus.BadInputError, null);
				return;
			}
			string description = string.Empty;
			TimeSpan played = TimeSpan.Zero;
			string infoPath = PathFor(filename, ".info");
			if (File.Exists(infoPath)) {
				string info = File.ReadAllText(infoPath);
				int newline = info.IndexOf('\n');
				long ticks;
				if (newline < 0 || !long.TryParse(info.Substring(0, newline), NumberStyles.Integer, CultureInfo.InvariantCulture, out ticks)) {
					completedCallback(SavedGameRequestStatus.InternalError, null);
					return;
				}
				played = TimeSpan.FromTicks(ticks);
				description = info.Substring(newline + 1);
			}
			Log("opened saved game '" + filename + "'" + (description.Length == 0 ? " (new)" : ""));
			completedCallback(SavedGameRequestStatus.Success, new LocalSavedGameMetadata(filename, description, played, true));
		}

		public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData,
			Action<SavedGameRequestStatus, ISavedGameMetadata> callback) {
			if (callback == null) {
				throw new ArgumentNullException("callback");
			}
			if (!signedIn()) {
				callback(SavedGameRequestStatus.AuthenticationError, null);
				return;
			}
			LocalSavedGameMetadata open = metadata as LocalSavedGameMetadata;
			if (open == null || !open.IsOpen || updateForMetadata == null || updatedBinaryData == null) {
				callback(SavedGameRequestStatus.BadInputError, null);
				return;
			}
			string description = updateForMetadata.UpdatedDescription ?? open.Description;
			TimeSpan played = updateForMetadata.UpdatedPlayedTime ?? open.TotalTimePlayed;
			string dataPath = PathFor(open.Filename, ".data");
			Directory.CreateDirectory(Path.GetDirectoryName(dataPath));
			File.WriteAllBytes(dataPath, updatedBinaryData);
			File.WriteAllText(PathFor(open.Filename, ".info"), played.Ticks.ToString(CultureInfo.InvariantCulture) + "\n" + description);
			open.IsOpen = false;
			Log("committed saved game '" + open.Filename + "' (" + updatedBinaryData.Length + " bytes)");
			callback(SavedGameRequestStatus.Success, new LocalSavedGameMetadata(open.Filename, description, played, false));
		}

		public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback) {
			if (completedCallback == null) {
				throw new ArgumentNullException("completedCallback");
			}
			if (!signedIn()) {
				completedCallback(SavedGameRequestStatus.AuthenticationError, null);
				return;
			}
			LocalSavedGameMetadata open = metadata as LocalSavedGameMetadata;
			if (open == null || !open.IsOpen) {
				completedCallback(SavedGameRequestStatus.BadInputError, null);
				return;
			}
			string dataPath = PathFor(open.Filename, ".data");
			byte[] data = File.Exists(dataPath) ? File.ReadAllBytes(dataPath) : new byte[0];
			Log("read saved game '" + open.Filename + "' (" + data.Length + " bytes)");
			completedCallback(SavedGameRequestStatus.Success, data);
		}

		private static bool IsValidName(string filename) {
			if (string.IsNullOrEmpty(filename) || filename.Length > 100) {
				return false;
			}
			foreach (char c in filename) {
				bool ok = (c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '-' || c == '.' || c == '_' || c == '~';
				if (!ok) {
					return false;
				}
			}
			return filename != "." && filename != "..";
		}

		private static string PathFor(string filename, string extension) {
			return Path.Combine(LocalPlayGamesStore.DataPath(LocalPlayGamesStore.SavesFolderName), filename + extension);
		}

		private static void Log(string message) {
			if (PlayGamesPlatform.DebugLogEnabled) {
				Debug.Log("[Play Games stand-in] " + message);
			}
		}
	}
}
