using UnityEngine;

public partial class AirportScene {
	void BuildScreen() {
		GameObject main = Make("MainCamera", new Vector3(0, 30, -60));
		control.mainCamera = main.AddComponent<Camera>();
		main.AddComponent<SmoothLookAt>();
		main.AddComponent<SmoothFollow>();
		main.AddComponent<WindowView>();
		control.windowCamera = Make<Camera>("WindowCamera", new Vector3(0, -2000, 0));
		CameraData preset = new CameraData();
		preset.camName = new string[] { "TOWER", "TORRE", "TORRE" };
		preset.camPosition = main.transform.position;
		control.camData = new CameraData[] { preset };
		control.menuVars = Make<MenuCam>("MenuCam", new Vector3(0, -3000, 0));
		control.listVars = Make<VerticalList3D>("List", new Vector3(0, -4000, 0));
		control.titleBar = Make<TitleBar>("TitleBar", new Vector3(0, -2000, 10));
		control.camLabel = Make<MenuLabel>("CamLabel", new Vector3(0, -2000, 10));
		control.binocularMask = Make("BinocularMask", new Vector3(0, -2000, 10));
		control.binocularMask.SetActive(false);
		control.controlKeys = new GameObject[6];
		control.controlKeysScript = new ControlButton[6];
		for(int n = 0; n < 6; n++) {
			control.controlKeys[n] = Make("Key" + n, new Vector3(n * 2, -2000, 10));
			control.controlKeysScript[n] = control.controlKeys[n].AddComponent<ControlButton>();
		}
		control.pauseButton = Make<MenuButton>("Pause", new Vector3(14, -2000, 10));
	}
}
