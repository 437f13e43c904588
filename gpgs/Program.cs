using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Plays the engine's part and the caller's for GPGSMain: starts it on an object, runs frames past its
/// sign-in, then leaves each request in PlayerPrefs as its caller does and runs frames until it is served.
/// </summary>
public static class Program {
	public static void Main(string[] args) {
		EngineHost.Reset(args.Length > 0 ? args[0] : Path.Combine(Environment.CurrentDirectory, "savedata"));
		GPGSMain main = new GameObject("GPGS").AddComponent<GPGSMain>();
		main.leaderboard = new[] { "LEADERBOARD_0", "LEADERBOARD_1" };
		EngineHost.Frame(0.1f);
		EngineHost.Run(10f, 0.1f);
		PlayerPrefs.SetInt("16498E", 1);
		Request(1, "leaderboard 1");
		PlayerPrefs.SetInt("16498E", 1);
		PlayerPrefs.SetInt("16498D", 120);
		Request(2, "score 120 on leaderboard 1");
		PlayerPrefs.SetString("21534A", "UATC;4;");
		Request(99, "save 'UATC;4;'");
		Request(3, "load");
		if (PlayerPrefs.GetInt("DATAREAD") == 2) {
			Console.WriteLine("loaded: '" + PlayerPrefs.GetString("14E7BC") + "'");
		} else {
			Console.WriteLine("load state " + PlayerPrefs.GetInt("DATAREAD") + ": nothing loaded");
		}
	}

	/// <summary>Leaves a request code in "GPFUNC" and runs a second of frames: it polls every 0.5 s.</summary>
	static void Request(int tCode, string tWhat) {
		Console.WriteLine("request " + tCode + ": " + tWhat);
		PlayerPrefs.SetInt("GPFUNC", tCode);
		EngineHost.Run(1f, 0.1f);
	}
}
