using System;
using System.IO;
using GooglePlayGames;
using UnityEngine;

/// <summary>
/// Plays the engine's part: sets the data folder, starts the game's variables as the intro scene
/// does, signs in as the menu does, builds the airport scene and runs it frame by frame while a
/// player plays it.
/// </summary>
public static class Program {
	public static void Main(string[] args) {
		Run(args.Length > 0 ? args[0] : Path.Combine(Environment.CurrentDirectory, "savedata"), 840, Console.Out);
	}

	/// <summary>A session of the game time given; the engine's reset seeds Random, so a run repeats.</summary>
	public static void Run(string tDataPath, float tSeconds, TextWriter tOutput) {
		EngineHost.Reset(tDataPath);
		PlayGamesPlatform.SetUpAchievements(AirportScene.AchievementIds);
		MainVars.readVars();
		// The main menu signs in before a player reaches an airport.
		MainVars.cloudLogin();
		new Player(AirportScene.Build(), tOutput).play(tSeconds);
	}
}
