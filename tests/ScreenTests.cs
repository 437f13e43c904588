/*
 * Drives the airport screen with simulated taps. Each helper projects a scene object's world
 * position through the camera that renders it and taps that pixel, so tests reach keys, menu
 * commands and list rows the way a player would. Start must run first, because every helper reads
 * the AirportControl it stores. The tests then step the engine and check what the player would
 * see: row texts and marks, the main camera's look-at target, menu labels and colours, and camera
 * positions.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Taps at the places of the screen's keys, commands and rows. At start gate 1 holds an E190 or A320
/// (selected; list row 1) and gate 2 a B747 (row 0), ready for pushback after 16 s.
/// </summary>
public class ScreenTests : GameTest {
	/// <summary>
	/// Set only by Start, so every helper below dereferences null if a test skips Start.
	/// </summary>
	AirportControl control;

	AirportControl Start() { return control = StartAirport().control; }

	static void TapAt(Camera camera, GameObject target) {
		// WorldToScreenPoint returns pixels in x and y with depth in z. Only x and y are tapped,
		// so the tap lands on whatever that camera shows at the target's centre.
		Vector3 point = camera.WorldToScreenPoint(target.transform.position);
		EngineHost.Tap(point.x, point.y);
	}

	void Key(int index) { TapAt(control.windowCamera, control.controlKeys[index]); }

	void Command(int index) { TapAt(control.menuVars.menuCamera, control.menuVars.buttons[index].gameObject); }

	/// <summary>
	/// Rows follow list order, not gate order: row 0 shows the aircraft at gate index 1.
	/// </summary>
	static GameObject Row(int index) { return GameObject.Find("Row" + index); }

	static string Text(GameObject row, string part) { return row.transform.Find(part).GetComponent<TextMesh>().text; }

	static bool Shown(GameObject row, string part) { return row.transform.Find(part).gameObject.activeSelf; }

	/// <summary>
	/// Tests read this target to tell which aircraft is selected. It is null when no aircraft is
	/// looked at, as after following or dragging.
	/// </summary>
	Transform Looked { get { return control.mainCamera.GetComponent<SmoothLookAt>().target; } }

	/// <summary>
	/// gateList is 0-based, so AtGate(1) is the class summary's gate 2.
	/// </summary>
	AircraftControl AtGate(int gate) { return control.gates.gateList[gate].aircraft; }

	[Fact]
	public void TapOnAListRowSelectsItsAircraft() {
		Start();
		GameObject row = Row(0);
		Assert.Equal(AtGate(1).flightCode, Text(row, "Name"));
		Assert.Equal("B747", Text(row, "Model"));
		Assert.Equal("PARKED GATE 2", Text(row, "Status"));
		// The tap moves the look-at from gate index 0's aircraft to gate index 1's, and moves the
		// Selected mark from row 1 to row 0.
		TapAt(control.listVars.listCamera, row);
		Assert.Same(AtGate(1).mainObject.transform, Looked);
		Assert.True(Shown(row, "Selected"));
		Assert.False(Shown(Row(1), "Selected"));
	}

	[Fact]
	public void TapOnAnAircraftInTheSceneSelectsItAndItsRow() {
		Start();
		Assert.Same(AtGate(0).mainObject.transform, Looked);
		TapAt(control.mainCamera, AtGate(1).mainObject);
		Assert.Same(AtGate(1).mainObject.transform, Looked);
		Assert.True(Shown(Row(0), "Selected"));
	}

	[Fact]
	public void LandCommandClearsTheSelectedArrival() {
		Start();
		// Gate 1's aircraft is gone: an arrival comes for the gate, first in the list.
		AtGate(0).aircraftStatus = 15;
		AtGate(0).newStatus = true;
		control.gates.gateList[0].forceKill();
		// Steps 0.1 s frames, at most 300 (30 s of game time), until row 0 reads APPROACH. At the
		// limit the loop just stops, and the asserts below then fail.
		for(int n = 0; n < 300 && Text(Row(0), "Status") != "APPROACH"; n++) EngineHost.Frame(0.1f);
		TapAt(control.listVars.listCamera, Row(0));
		// For this arrival the menu offers LAND and GATE, and the third button is hidden.
		Assert.Equal("LAND", control.menuVars.labels[0].textMesh.text);
		Assert.Equal("GATE", control.menuVars.labels[1].textMesh.text);
		Assert.False(control.menuVars.buttons[2].gameObject.activeSelf);
		Command(0);
		Assert.True(Looked.parent.GetComponent<AircraftControl>().canLand);
		Assert.Equal("CLEARED TO LAND", Text(Row(0), "Status"));
		// One frame lets the menu refresh after the clearance; the LAND button is then hidden.
		EngineHost.Frame(0.02f);
		Assert.False(control.menuVars.buttons[0].gameObject.activeSelf);
	}

	[Fact]
	public void PushbackIsShownDisabledInDangerWeather() {
		Start();
		TapAt(control.listVars.listCamera, Row(0));
		// Waits up to 30 s for status 6, the state in which command 2 is expected to grant
		// pushback.
		for(int n = 0; n < 300 && AtGate(1).aircraftStatus != 6; n++) EngineHost.Frame(0.1f);
		control.rainVars.isDanger = true;
		// The flag is set directly, and one frame is needed before label 2 turns gray.
		EngineHost.Frame(0.02f);
		Assert.Equal(Color.gray, control.menuVars.labels[2].textMesh.color);
		Command(2);
		Assert.False(AtGate(1).canPushback);
		control.rainVars.isDanger = false;
		EngineHost.Frame(0.02f);
		// After clearing the flag and one more frame, the same tap now sets canPushback.
		Command(2);
		Assert.True(AtGate(1).canPushback);
	}

	[Fact]
	public void ControlKeysMoveTheCameraAsControlCheckSays() {
		Start();
		Transform camera = control.mainCamera.transform, selected = Looked;
		SmoothFollow follow = camera.GetComponent<SmoothFollow>();
		WindowView cockpit = camera.GetComponent<WindowView>();
		// The next preset, still looking at the selected aircraft.
		Key(0);
		// From preset 0, key 0 moves to preset 1, labelled RUNWAY WEST, and keeps the look-at
		// target.
		Assert.Equal(control.camData[1].camPosition, camera.position);
		Assert.Equal("RUNWAY WEST", control.camLabel.textMesh.text);
		Assert.Same(selected, Looked);
		// Key 3 hands the selected aircraft to SmoothFollow and clears the look-at target.
		Key(3);
		Assert.Same(selected, follow.target);
		Assert.Null(Looked);
		// Zoom is disabled while following.
		Key(1);
		Assert.False(control.binocularMask.activeSelf);
		// Five seconds let the follow settle. The camera should then sit follow.height above the
		// aircraft and follow.distance behind it horizontally, within 1° of its forward axis
		// (precision 1 means one decimal place).
		EngineHost.Run(5);
		Vector3 behind = selected.position - camera.position;
		Assert.Equal(follow.height, -behind.y, 1);
		behind.y = 0;
		Assert.Equal(follow.distance, behind.magnitude, 1);
		Assert.True(Vector3.Angle(behind, selected.forward) < 1);
		// Key 5 opens the cockpit view, with the mask scaled to the 1280/720 aspect ratio. A
		// second press moves to the cabin, and key 4 returns to preset 0 and restores the look-at.
		Key(5);
		Assert.True(cockpit.maskControl.activeSelf);
		Assert.Equal(1280f / 720, cockpit.maskControl.transform.localScale.x, 3);
		Assert.Equal(selected.parent.Find("Cockpit").position, camera.position);
		Key(5);
		Assert.Equal(selected.parent.Find("Cabin").position, camera.position);
		Key(4);
		Assert.Equal(control.camData[0].camPosition, camera.position);
		Assert.False(cockpit.maskControl.activeSelf);
		Assert.Same(selected, Looked);
	}

	[Fact]
	public void ZoomAndTimeKeysChangeTheView() {
		Start();
		Key(1);
		Assert.True(control.binocularMask.activeSelf);
		// Zoom narrows the field of view to 10; the time key below restores 60.
		Assert.Equal(10, control.mainCamera.fieldOfView);
		Assert.True(control.controlKeysScript[1].checkedMark.activeSelf);
		// Time x4 ends the zoom.
		Key(2);
		Assert.Equal(4, Time.timeScale);
		Assert.True(control.controlKeysScript[2].checkedMark.activeSelf);
		Assert.Equal(60, control.mainCamera.fieldOfView);
		Key(2);
		Assert.Equal(1, Time.timeScale);
	}

	[Theory]
	[InlineData(false, -8)]
	[InlineData(true, 8)]
	public void DragTurnsTheFreeCamera(bool reverse, float turn) {
		Start();
		// Reverse flips the turn's sign, so the same 96-pixel drag gives -8° or +8°.
		MainVars.reverseCommand = reverse;
		Transform camera = control.mainCamera.transform;
		EngineHost.Press(300, 600);
		// This frame registers the press point before the move.
		EngineHost.Frame(0.02f);
		float yaw = camera.localEulerAngles.y;
		// 96 pixels of the 960 wide tap area turn the view 8 degrees.
		EngineHost.Move(396, 600);
		EngineHost.Frame(0.02f);
		// DeltaAngle wraps at 360, so a yaw going from 2° to 354° reads as -8, not 352.
		Assert.Equal(turn, Mathf.DeltaAngle(yaw, camera.localEulerAngles.y), 2);
		Assert.Null(Looked);
	}
}
