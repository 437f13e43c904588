// Stand-in for the Play Games servers' player records: achievements and best scores kept in plain files under Application.persistentDataPath.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace GooglePlayGames {
	internal class AchievementRecord {
		public string Id;
		public double Percent;
		public bool Hidden;
	}

	internal static class LocalPlayGamesStore {
		internal const string AchievementsFileName = "playgames_achievements.txt";
		internal const string ScoresFileName = "playgames_scores.txt";
		internal const string SavesFolderName = "playgames_saves";

		internal static string DataPath(string name) {
			return Path.Combine(Application.persistentDataPath, name);
		}

		internal static List<AchievementRecord> LoadAchievements() {
			List<AchievementRecord> list = new List<AchievementRecord>();
			foreach (string[] fields in ReadRows(AchievementsFileName, 3)) {
				double percent;
				if (double.TryParse(fields[1], NumberStyles.Float, CultureInfo.InvariantCulture, out percent)) {
					list.Add(new AchievementRecord { Id = fields[0], Percent = percent, Hidden = fields[2] == "1" });
				}
			}
			return list;
		}

		internal static void SaveAchievements(List<AchievementRecord> list) {
			List<string> lines = new List<string>();
			foreach (AchievementRecord record in list) {
				lines.Add(record.Id + "\t" + record.Percent.ToString("R", CultureInfo.InvariantCulture) + "\t" + (record.Hidden ? "1" : "0"));
			}
			WriteLines(AchievementsFileName, lines);
		}

		internal static AchievementRecord ReportProgress(string id, double progress) {
			List<AchievementRecord> list = LoadAchievements();
			AchievementRecord record = list.Find(r => r.Id == id);
			if (record == null) {
				record = new AchievementRecord { Id = id };
				list.Add(record);
			}
			double clamped = System.Math.Max(0.0, System.Math.Min(100.0, progress));
			if (clamped > record.Percent) {
				record.Percent = clamped;
			}
			record.Hidden = false;
			SaveAchievements(list);
			return record;
		}

		internal static void ResetAchievements() {
			List<AchievementRecord> list = LoadAchievements();
			foreach (AchievementRecord record in list) {
				record.Percent = 0;
			}
			SaveAchievements(list);
		}

		internal static Dictionary<string, long> LoadScores() {
			Dictionary<string, long> scores = new Dictionary<string, long>();
			foreach (string[] fields in ReadRows(ScoresFileName, 2)) {
				long score;
				if (long.TryParse(fields[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out score)) {
					scores[fields[0]] = score;
				}
			}
			return scores;
		}

		internal static long ReportScore(string board, long score) {
			Dictionary<string, long> scores = LoadScores();
			long best;
			if (!scores.TryGetValue(board, out best) || score > best) {
				best = score;
				scores[board] = score;
				List<string> lines = new List<string>();
				foreach (KeyValuePair<string, long> pair in scores) {
					lines.Add(pair.Key + "\t" + pair.Value.ToString(CultureInfo.InvariantCulture));
				}
				WriteLines(ScoresFileName, lines);
			}
			return best;
		}

		private static List<string[]> ReadRows(string fileName, int fieldCount) {
			List<string[]> rows = new List<string[]>();
			string path = DataPath(fileName);
			if (!File.Exists(path)) {
				return rows;
			}
			foreach (string line in File.ReadAllLines(path)) {
				string[] fields = line.Split('\t');
				if (fields.Length == fieldCount && fields[0].Length > 0) {
					rows.Add(fields);
				}
			}
			return rows;
		}

		private static void WriteLines(string fileName, List<string> lines) {
			string path = DataPath(fileName);
			EnsureFolder(Path.GetDirectoryName(path));
			File.WriteAllLines(path, lines);
		}

		internal static void EnsureFolder(string folder) {
			if (!string.IsNullOrEmpty(folder)) {
				Directory.CreateDirectory(folder);
			}
		}
	}
}
