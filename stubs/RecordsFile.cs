// Stand-in for the services' servers: a file of "key<tab>number" lines under Application.persistentDataPath.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// Numbers by key in a tab-separated file under persistent data; each Set rewrites the whole file,
/// and a missing key reads as 0.
/// </summary>
internal static class RecordsFile {
	internal static string PathOf(string name) { return Path.Combine(Application.persistentDataPath, name); }

	internal static Dictionary<string, double> Read(string name) {
		Dictionary<string, double> records = new Dictionary<string, double>();
		if (File.Exists(PathOf(name))) foreach (string line in File.ReadAllLines(PathOf(name))) {
			string[] field = line.Split('\t');
			records[field[0]] = double.Parse(field[1], CultureInfo.InvariantCulture);
		}
		return records;
	}

	internal static void Write(string name, Dictionary<string, double> records) {
		List<string> lines = new List<string>();
		foreach (KeyValuePair<string, double> r in records) lines.Add(r.Key + "\t" + r.Value.ToString("R", CultureInfo.InvariantCulture));
		File.WriteAllLines(PathOf(name), lines);
	}

	internal static double Get(string name, string key) {
		double value;
		Read(name).TryGetValue(key, out value);
		return value;
	}

	internal static void Set(string name, string key, double value) {
		Dictionary<string, double> records = Read(name);
		records[key] = value;
		Write(name, records);
	}
}
