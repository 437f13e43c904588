using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the engine stand-in on a fresh data folder, with the game's settings as a
/// new install has them.
/// </summary>
public abstract class GameTest : IDisposable {
	protected readonly string dataPath;

	protected GameTest() {
		dataPath = Path.Combine(Path.GetTempPath(), "airport-test-" + Guid.NewGuid().ToString("N"));
		EngineHost.Reset(dataPath);
		MainVars.started = false;
		MainVars.lngCode = 0;
		MainVars.CurrentAirport = 0;
		MainVars.SavedAirport = 0;
		MainVars.WindowLocked = false;
		MainVars.GamePaused = false;
		MainVars.AchievementList = null;
		MainVars.GameCenterStart = false;
		MainVars.reverseCommand = false;
		MainVars.isCorrupted = false;
		MainVars.pilotSubtitles = true;
		MainVars.pilotVoices = true;
		MainVars.densityStatic = 3;
		MainVars.densityTraffic = 3;
		MainVars.densityPax = 1;
		MainVars.densityCattering = MainVars.densityBaggage = MainVars.densityDirector = MainVars.densityCargo = true;
		for(int i = 0; i < MainVars.AirportData.Length; i++) MainVars.AirportData[i] = new LevelData();
	}

	/// <summary>Starts the game as the intro scene does, builds the airport and runs its first frame.</summary>
	protected AirportScene StartAirport() {
		MainVars.readVars();
		AirportScene scene = AirportScene.Build();
		EngineHost.Frame(0.02f);
		return scene;
	}

	public void Dispose() {
		try { Directory.Delete(dataPath, true); } catch(IOException) { }
	}
}
