using System;
using UnityEngine;

/// <summary>
/// Plays the engine's part: sets the data folder, starts the game's variables as the intro scene
/// does, builds the airport scene and runs it frame by frame.
/// </summary>
public static class Program {
	public static void Main(string[] args) {
		string dataPath = args.Length > 0 ? args[0] : System.IO.Path.Combine(Environment.CurrentDirectory, "savedata");
		EngineHost.Reset(dataPath);
		MainVars.readVars();
		AirportScene scene = AirportScene.Build();
		EngineHost.Run(5);
		Console.WriteLine("Session ended.");
	}
}
