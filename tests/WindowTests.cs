/*
 * Opens the airport's windows through AirportControl and taps their buttons through the camera
 * that renders them. Aircraft reads the control's private acfData list, and Find returns the
 * transform of the first object with an exact name. Each test checks the window's text,
 * MainVars.WindowLocked and the game state the tapped button changes, such as gate assignment,
 * coins, time scale or the loaded scene.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The windows as AirportControl opens them, tapped through their cameras.</summary>
public class WindowTests : GameTest {
	static void Tap(Camera camera, Component target) {
		Vector3 at = camera.WorldToScreenPoint(target.transform.position);
		EngineHost.Tap(at.x, at.y);
	}
	static void Tap(AirportScene scene, Component target) { Tap(scene.control.windowCamera, target); }
	/// <summary>
	/// The list is a reference type, so the returned list is the control's own and shows its later
	/// changes.
	/// </summary>
	static List<AircraftControl> Aircraft(AirportScene scene) { return (List<AircraftControl>)typeof(AirportControl).GetField("acfData", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(scene.control); }
	static Transform Find(string name) { return System.Array.Find(EngineHost.Objects, g => g.name == name).transform; }

	[Fact]
	public void AUsableGateGoesToTheSelectedAircraftAndALockedOneDoesNothing() {
		EngineHost.QueueRandom(0);
		AirportScene scene = StartAirport();
		List<AircraftControl> acf = Aircraft(scene);
		// Gate 0's aircraft leaves: an E190 arrives for it and is listed first.
		AircraftControl parked = acf.Find(a => a.currentGate == 0);
		parked.aircraftStatus = 15;
		parked.newStatus = true;
		scene.control.gates.gateList[0].forceKill();
		// Three seconds let the arrival appear. It is the one aircraft at status 0, listed in row
		// 0, and menu button 1 opens its gate window.
		EngineHost.Run(3);
		AircraftControl arrival = acf.Find(a => a.aircraftStatus == 0);
		Tap(scene.control.listVars.listCamera, Find("Row0"));
		Tap(scene.control.menuVars.menuCamera, scene.control.menuVars.buttons[1]);
		GateWindow window = scene.control.gateVars;
		Assert.True(window.isOpened() && MainVars.WindowLocked);
		Assert.Equal("GATE TO " + arrival.flightCode, window.title.text);
		Assert.Equal(new[] { "GATE 1\nFREE", "GATE 2\nOCCUPIED", "GATE 3\nLOCKED" }, System.Array.ConvertAll(window.gateButtons, b => b.GetComponent<TextMesh>().text));
		// A locked gate leaves the window open and the arrival unassigned at -1. The free gate
		// then closes the window, releases the lock and assigns gate 0.
		Tap(scene, window.gateButtons[2]);
		Assert.True(window.isOpened());
		Assert.Equal(-1, arrival.currentGate);
		Tap(scene, window.gateButtons[0]);
		Assert.False(window.isOpened() || MainVars.WindowLocked);
		Assert.Equal(0, arrival.currentGate);
	}

	[Fact]
	public void BuyingALockedGateNeedsItsPriceInCoinsAndGivesTheLevelItsGates() {
		// From level 4 the airport needs its three gates.
		MainVars.readVars();
		MainVars.AirportData[0].CurrentLevel = 4;
		AirportScene scene = AirportScene.Build();
		EngineHost.Frame(0.02f);
		Assert.Equal("THIS LEVEL NEEDS 3 GATES: BUY MORE GATES", scene.control.wndNeeded.message.text);
		GateControl gate = scene.control.gates.gateList[2];
		MainVars.giveItem("currency_coins", 1000);
		foreach(string missing in new[] { "500", null }) {
			// AirportControl reads the balance every 21 frames.
			EngineHost.Run(1);
			// The camera is turned toward the buy pad first, so its projected point falls inside
			// the view.
			scene.control.mainCamera.transform.LookAt(gate.buyPad.transform.position);
			Tap(scene.control.mainCamera, gate.buyPad.transform);
			Assert.Equal("PRICE: 1500 COINS", scene.control.gateBuy.priceText.text);
			// First pass: 1000 of the 1500 coins, so the purchase window asks for 500 more. Second
			// pass: after 500 more coins the purchase goes through, leaving 0.
			Tap(scene, scene.control.gateBuy.buyButton);
			Assert.Equal(missing != null, scene.control.wndPurchase.gameObject.activeSelf);
			if(missing == null) break;
			Assert.Equal("YOU NEED " + missing + " MORE COINS", scene.control.wndPurchase.message.text);
			Assert.True(gate.gateLocked());
			Tap(scene, Find("PurchaseClose"));
			Assert.False(MainVars.WindowLocked);
			MainVars.giveItem("currency_coins", 500);
		}
		Assert.False(gate.gateLocked());
		Assert.Equal(0, MainVars.getCash());
		Assert.True(scene.control.wndNeeded.isOpened());
		EngineHost.Frame(0.02f);
		// The needed-gates window stays open until the next frame, when it closes.
		Assert.False(scene.control.wndNeeded.isOpened());
	}

	[Fact]
	public void PauseStopsTimeAndResumeRestoresTheSpeedUp() {
		AirportScene scene = StartAirport();
		Tap(scene, scene.control.controlKeysScript[2]);
		Assert.Equal(4, Time.timeScale);
		// Pause sets the time scale to 0, and resume restores the 4× speed-up rather than 1.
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
		Tap(scene, Find("PauseExit"));
		// The menu is not loaded within 2 s of the exit tap, but is within 4 s. readVars then
		// reloads the saved value, which shows the level was saved.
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
		// After 6.5 s the crash window has locked input. Each theory row taps one of its two
		// buttons.
		EngineHost.Run(6.5f);
		Assert.True(MainVars.WindowLocked);
		Tap(scene, again ? scene.control.wndTry.tryButton : Find("TryAgainExit"));
		EngineHost.Run(4);
		Assert.Equal(loaded, EngineHost.LoadedScene);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void TheTowerScreensShowTheWindAndEachListedFlightOnce() {
		EngineHost.QueueRandom(0);
		AirportScene scene = StartAirport();
		List<AircraftControl> acf = Aircraft(scene);
		acf[0].aircraftStatus = 15;
		acf[0].newStatus = true;
		EngineHost.Run(3);
		List<AircraftControl> listed = acf.FindAll(a => a.listShow);
		string[] lines = scene.control.towerMonitor3.board.text.Split('\n');
		Assert.Equal(listed.Count, lines.Length);
		// There is exactly one board line per listed flight, starting with its code, two spaces
		// and its status text.
		Assert.All(listed, a => Assert.Single(lines, l => l.StartsWith(a.flightCode + "  " + VerticalList3D.statusText(a.aircraftStatus, a.canLand, a.gateName))));
		Assert.EndsWith("KT\nRUNWAY 09", scene.control.towerMonitor2.windText.text);
	}
}
