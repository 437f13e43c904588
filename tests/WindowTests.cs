using UnityEngine;
using Xunit;

public class WindowTests : GameTest {
	static void Tap(AirportScene scene, Component target) {
		Vector3 at = scene.control.windowCamera.WorldToScreenPoint(target.transform.position);
		EngineHost.Tap(at.x, at.y);
	}

	[Fact]
	public void PauseStopsTimeAndResumeRestoresTheSpeedUp() {
		AirportScene scene = StartAirport();
		Tap(scene, scene.control.controlKeysScript[2]);
		Assert.Equal(4, Time.timeScale);
		Tap(scene, scene.control.pauseButton);
		Assert.True(MainVars.GamePaused && MainVars.WindowLocked);
		Assert.Equal(0, Time.timeScale);
		Tap(scene, scene.control.wndPause.resumeButton);
		Assert.False(MainVars.GamePaused || MainVars.WindowLocked);
		Assert.Equal(4, Time.timeScale);
	}

	[Fact]
	public void ExitSavesTheLevelAndLoadsTheMainMenu() {
		AirportScene scene = StartAirport();
		MainVars.AirportData[0].TotalAircrafts = 7;
		Tap(scene, scene.control.pauseButton);
		Tap(scene, scene.control.wndPause.exitButton);
		EngineHost.Run(2);
		Assert.Null(EngineHost.LoadedScene);
		EngineHost.Run(2);
		Assert.Equal("main_menu", EngineHost.LoadedScene);
		MainVars.readVars();
		Assert.Equal(7, MainVars.AirportData[0].TotalAircrafts);
	}

	[Theory]
	[InlineData(true, "Airport00")]
	[InlineData(false, "main_menu")]
	public void AfterACrashTryAgainReloadsTheAirportAndExitGoesToTheMenu(bool again, string loaded) {
		AirportScene scene = StartAirport();
		MainVars.AirportData[0].FailLevel();
		EngineHost.Run(6.5f);
		Assert.True(MainVars.WindowLocked);
		Tap(scene, again ? scene.control.wndTry.tryButton : scene.control.wndTry.exitButton);
		EngineHost.Run(4);
		Assert.Equal(loaded, EngineHost.LoadedScene);
		Assert.Empty(EngineHost.Errors);
	}
}
