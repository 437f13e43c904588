/*
 * Builds the player's view: the camera presets, the main camera with its cockpit marks, and three
 * overlay rigs at y -2000, -3000 and -4000 for the window and title bar, the command menu and the
 * aircraft list. Overlay items are placed with ScreenSpot, which turns a pixel on a 1280 by 720
 * screen into a point in front of the rig, so the layout here is written in pixels. Pressed,
 * disabled, checked and similar marks are inactive children made by ScreenMark for scripts to
 * switch on.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class AirportScene {
	void BuildScreen() {
		// South of the runway looking north over it to the apron; the tower view is chosen by hand only.
		control.camData = new CameraData[] {
			CamPreset(new Vector3(0, 30, -60), "AIRPORT", "AEROPORTO", "AEROPUERTO"),
			CamPreset(new Vector3(-500, 15, -40), "RUNWAY WEST", "CABECEIRA OESTE", "CABECERA OESTE"),
			CamPreset(new Vector3(500, 15, -40), "RUNWAY EAST", "CABECEIRA LESTE", "CABECERA ESTE"),
			CamPreset(new Vector3(0, 30, 100), "TOWER", "TORRE", "TORRE")
		};
		// The tower preset is the fourth entry, so this index must follow the list's order.
		control.camData[3].isAutoSelectable = false;
		GameObject main = Make("MainCamera", control.camData[0].camPosition);
		control.mainCamera = main.AddComponent<Camera>();
		main.AddComponent<SmoothLookAt>();
		main.AddComponent<SmoothFollow>();
		WindowView view = main.AddComponent<WindowView>();
		// Panel, window and cockpit mask are hidden marks at the camera's own position.
		view.panelList = new List<GameObject> { ScreenMark("Panel", main) };
		view.windowList = new List<GameObject> { ScreenMark("Window", main) };
		view.maskControl = ScreenMark("CockpitMask", main);
		view.maskControl.AddComponent<NullCamera>();

		Vector3 wnd = new Vector3(0, -2000, 0);
		control.windowCamera = Make<Camera>("WindowCamera", wnd);
		// The title bar texts share y 695 and step 230 pixels apart, from x 100 to 790.
		TitleBar bar = control.titleBar = Make<TitleBar>("TitleBar", ScreenSpot(wnd, 480, 695));
		bar.levelText = Make<TextMesh>("Level", ScreenSpot(wnd, 100, 695), bar.transform);
		bar.aircraftText = Make<TextMesh>("Aircraft", ScreenSpot(wnd, 330, 695), bar.transform);
		bar.missedText = Make<TextMesh>("Missed", ScreenSpot(wnd, 560, 695), bar.transform);
		bar.cashText = Make<TextMesh>("Cash", ScreenSpot(wnd, 790, 695), bar.transform);
		control.camLabel = Make<MenuLabel>("CamLabel", ScreenSpot(wnd, 480, 650));
		control.camLabel.textMesh = control.camLabel.gameObject.AddComponent<TextMesh>();
		control.binocularMask = Make("BinocularMask", ScreenSpot(wnd, 480, 360));
		control.binocularMask.SetActive(false);
		string[] keys = { "KeyCamera", "KeyZoom", "KeyTime", "KeyFollow", "KeyReset", "KeyCockpit" };
		control.controlKeys = new GameObject[6];
		control.controlKeysScript = new ControlButton[6];
		for(int n = 0; n < 6; n++) {
			// Keys run from x 60 to 560 in steps of 100 at y 170. controlKeys[n] and
			// controlKeysScript[n] refer to the same key.
			control.controlKeys[n] = Make(keys[n], ScreenSpot(wnd, 60 + n * 100, 170));
			Box(control.controlKeys[n], new Vector3(1.2f, 1.2f, 0.1f));
			ControlButton key = control.controlKeysScript[n] = control.controlKeys[n].AddComponent<ControlButton>();
			key.pressedMark = ScreenMark("Pressed", key.gameObject);
			key.disabledMark = ScreenMark("Disabled", key.gameObject);
			key.checkedMark = ScreenMark("Checked", key.gameObject);
		}
		control.pauseButton = Make<MenuButton>("Pause", ScreenSpot(wnd, 920, 680));
		Box(control.pauseButton.gameObject, new Vector3(1, 1, 0.1f));
		control.pauseButton.pressedMark = ScreenMark("Pressed", control.pauseButton.gameObject);

		// The command menu along the bottom strip, left of the list.
		Vector3 menu = new Vector3(0, -3000, 0);
		control.menuVars = Make<MenuCam>("MenuCam", menu);
		control.menuVars.menuCamera = control.menuVars.gameObject.AddComponent<Camera>();
		control.menuVars.buttons = new MenuButton[7];
		control.menuVars.labels = new MenuLabel[7];
		for(int n = 0; n < 7; n++) {
			// Seven buttons from x 70 to 880, 135 pixels apart; each carries its own MenuLabel,
			// whose text is a child at the button's position.
			MenuButton button = control.menuVars.buttons[n] = Make<MenuButton>("Command" + n, ScreenSpot(menu, 70 + n * 135, 54));
			Box(button.gameObject, new Vector3(2, 1.5f, 0.1f));
			button.pressedMark = ScreenMark("Pressed", button.gameObject);
			MenuLabel label = control.menuVars.labels[n] = button.gameObject.AddComponent<MenuLabel>();
			label.textMesh = Make<TextMesh>("Label", button.transform.position, button.transform);
		}

		// The aircraft list in the right quarter: rows of 50 pixels from the top.
		Vector3 list = new Vector3(0, -4000, 0);
		control.listVars = Make<VerticalList3D>("List", list);
		control.listVars.listCamera = control.listVars.gameObject.AddComponent<Camera>();
		// The row template is kept inactive with its texts, icon and hidden marks.
		GameObject row = Make("RowTemplate", ScreenSpot(list, 1120, 695));
		Box(row, new Vector3(5, 0.75f, 0.1f));
		foreach(string part in new string[] { "Name", "Model", "Status", "Timer" }) Make<TextMesh>(part, row.transform.position, row.transform);
		Make("Icon", row.transform.position, row.transform).AddComponent<MeshRenderer>();
		foreach(string part in new string[] { "Delayed", "Alert", "Selected" }) ScreenMark(part, row);
		row.SetActive(false);
		control.listVars.rowTemplate = row;
		// Row height in world units: 50 pixels is 50 / 360 of half, about 0.80 at this rig's
		// distance of 10.
		control.listVars.rowHeight = ScreenSpot(list, 0, 50).y - ScreenSpot(list, 0, 0).y;
		control.listVars.visibleRows = 14;
	}

	static CameraData CamPreset(Vector3 position, string english, string portuguese, string spanish) {
		CameraData preset = new CameraData();
		// Names follow the language order English, Portuguese, Spanish.
		preset.camName = new string[] { english, portuguese, spanish };
		preset.camPosition = position;
		return preset;
	}

	/// <summary>The world point 10 units in front of a camera at cam (looking +Z, fov 60) that shows at screen pixel (x, y).</summary>
	public static Vector3 ScreenSpot(Vector3 cam, float x, float y) {
		// half is the half height visible at distance 10 with a 60 degree vertical field, about
		// 5.77; x widens it by the 1280 / 720 aspect.
		float half = 10 * Mathf.Tan(30 * Mathf.Deg2Rad);
		// Pixel (640, 360) maps to cam + (0, 0, 10), the centre, and (1280, 720) to about (10.26,
		// 5.77, 10), the top right; y grows upward.
		return cam + new Vector3((x / 640 - 1) * half * 1280 / 720, (y / 360 - 1) * half, 10);
	}

	/// <summary>An inactive child at its parent's place: a mark shown by a script.</summary>
	static GameObject ScreenMark(string name, GameObject parent) {
		GameObject mark = Make(name, parent.transform.position, parent.transform);
		mark.SetActive(false);
		return mark;
	}
}
