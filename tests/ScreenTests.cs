using UnityEngine;
using Xunit;

public class ScreenTests : GameTest {
	static void TapAt(Camera camera, GameObject target) {
		Vector3 point = camera.WorldToScreenPoint(target.transform.position);
		EngineHost.Tap(point.x, point.y);
	}

	[Fact]
	public void ZoomAndTimeKeysChangeTheView() {
		AirportControl control = StartAirport().control;
		TapAt(control.windowCamera, control.controlKeys[1]);
		Assert.True(control.binocularMask.activeSelf);
		Assert.Equal(10, control.mainCamera.fieldOfView);
		Assert.True(control.controlKeysScript[1].checkedMark.activeSelf);
		// Time x4 ends the zoom.
		TapAt(control.windowCamera, control.controlKeys[2]);
		Assert.Equal(4, Time.timeScale);
		Assert.True(control.controlKeysScript[2].checkedMark.activeSelf);
		Assert.Equal(60, control.mainCamera.fieldOfView);
		TapAt(control.windowCamera, control.controlKeys[2]);
		Assert.Equal(1, Time.timeScale);
	}

	[Theory]
	[InlineData(false, -8)]
	[InlineData(true, 8)]
	public void DragTurnsTheFreeCamera(bool reverse, float turn) {
		AirportControl control = StartAirport().control;
		MainVars.reverseCommand = reverse;
		Transform camera = control.mainCamera.transform;
		EngineHost.Press(300, 600);
		EngineHost.Frame(0.02f);
		float yaw = camera.localEulerAngles.y;
		// 96 pixels of the 960 wide tap area turn the view 8 degrees.
		EngineHost.Move(396, 600);
		EngineHost.Frame(0.02f);
		Assert.Equal(turn, Mathf.DeltaAngle(yaw, camera.localEulerAngles.y), 2);
	}
}
